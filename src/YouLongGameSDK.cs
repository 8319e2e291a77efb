using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// 安卓游龙sdk
/// </summary>
public class YouLongGameSDK : MonoBehaviour
{
	#region Fields (1)

	private const string SDK_JAVA_CLASS = "com.aly.ltjd.youlong.YouLongGameSDK";

	#endregion Fields

	#region Methods

	/// <summary>
	/// A new Java class handle is made and disposed on every call; the name must match a static
	/// method of SDK_JAVA_CLASS.
	/// </summary>
	private static void callSdkApi(string apiName, params object[] args)
	{
		log("Unity3D " + apiName + " calling...");
		using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass(SDK_JAVA_CLASS))
		{
			cls_UnityPlayer.CallStatic(apiName, args);
		}
	}

	private static void log(string msg)
	{
		print(msg);

	}

	/// <summary>
	/// 初始化 SDK, 需在APP启动时调用.
	/// </summary>
	public static void initSDK()
	{
		print("call initSDK....");
		// The two empty strings fill the Java method's two parameters.
		callSdkApi("initSDK",string.Empty,string.Empty);
	}



	/// <summary>
	/// 登录
	/// </summary>
	public static void login()
	{
		callSdkApi("tologin");
	}


	/// <summary>
	/// 登出
	/// </summary>
	public static void loginout()
	{
		callSdkApi("tologinout");
	}

	/// <summary>
	/// 自动登录
	/// </summary>
	public static IEnumerator autologin()
	{
		callSdkApi("autologin");
		yield break;
	}

	public static void Regist()
	{
		callSdkApi("Regist");
	}

	/// <summary>
	/// 退出sdk
	/// </summary>
	public static void exitSDK()
	{
		callSdkApi("toexit");
	}

	/// <summary>
	/// 游戏登录以后调用用于数据统计
	/// </summary>
	/// <param name='Playerid'>玩家ID</param>
	/// <param name='username'>玩家角色名称</param>
	/// <param name='Serverid'>服务器ID</param>
	public static void submitExtendData(string Playerid, string username, string Serverid)
	{
		callSdkApi("tosubmitextend", Playerid, username, Serverid);
	}

	/// <summary>
	/// Gets the sid.
	/// </summary>
	/// <returns>The sid.</returns>
	public static string getSid()
	{
		log("Unity3D getSid calling...");
		using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass(SDK_JAVA_CLASS))
		{
			return cls_UnityPlayer.CallStatic<string>("getSid");
		}
	}

	/// <summary>
	/// Gets the session identifier.
	/// </summary>
	/// <returns>The session identifier.</returns>
	public static string getSessionId()
	{
		log("Unity3D getSessionId calling...");
		using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass(SDK_JAVA_CLASS))
		{
			return cls_UnityPlayer.CallStatic<string>("getSessionId");
		}
	}

	/// <summary>
	/// Gets the nikename.
	/// </summary>
	/// <returns>The nikename.</returns>
	public static string getNikename()
	{
		log("Unity3D getgetNikename calling...");
		using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass(SDK_JAVA_CLASS))
		{
			return cls_UnityPlayer.CallStatic<string>("getNikename");
		}
	}

	/// <summary>
	/// Starts the pay.
	/// </summary>
	/// <param name="serverid">Serverid.</param>
	/// <param name="playerrname">Playerrname.</param>
	/// <param name="productprice">Productprice.</param>
	/// <param name="productname">Productname.</param>
	/// <param name="index">Index.</param>
	/// <param name="limitBuyId">Limit buy identifier.</param>
	public static void StartPay(string serverid, string playerrname, string productprice, string productname,int index,string limitBuyId)
	{
		// The int index is cast to byte; values above 255 wrap, so 256 becomes 0.
		GameManager.GetInstance().StartCoroutine(StartPurchased(serverid, playerrname, productprice, productname, (byte)index, limitBuyId));
	}
	/// <summary>
	/// Starts the purchased.
	/// </summary>
	/// <returns>The purchased.</returns>
	/// <param name="serverid">Serverid.</param>
	/// <param name="playerrname">Playerrname.</param>
	/// <param name="productprice">Productprice.</param>
	/// <param name="productname">Productname.</param>
	/// <param name="index">Index.</param>
	/// <param name="limitBuyId">Limit buy identifier.</param>
	public static IEnumerator StartPurchased(string serverid, string playerrname, string productprice, string productname, byte index,string limitBuyId)
	{
		// The order must exist before paying: the server round trip runs first and pay is reached
		// only when it left a non-empty orderId.
		yield return GameManager.GetInstance().StartCoroutine(chongZhiController.StartPurchased(index,limitBuyId));
		if (!string.IsNullOrEmpty(chongZhiController.orderId))
		{
			pay(serverid, playerrname, productprice, productname, chongZhiController.orderId);
		}
	}

	/// <summary>
	/// 充值
	/// </summary>
	/// <value>The chong zhi controller.</value>
	public static ChongZhiController chongZhiController
	{
		get
		{
			return (ChongZhiController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ChongZhi);
		}
	}

	/// <summary>
	/// Pay the specified serverid, playerrname, productprice, productname and orderid.
	/// SDK计费功能
	/// </summary>
	/// <param name='serverid'>服务器ID.</param>
	/// <param name='playerrname'>用户名.</param>
	/// <param name='productprice'>商品价格</param>
	/// <param name='productname'>商品名称</param>
	/// <param name='orderid'>Orderid.[订单ID]</param>
	public static void pay(string serverid, string playerrname, string productprice, string productname, string orderid)
	{
		// Fields are sent as one JSON string, so the Java side reads them by these key names;
		// renaming a key breaks the call.
		JsonData productlog = new JsonData();
		productlog["productname"] = productname;
		productlog["productprice"] = productprice;
		productlog["playerrname"] = playerrname;
		productlog["serverid"] = serverid;
		productlog["orderid"] = orderid;

		string strProductLog = productlog.ToJson();
		callSdkApi("topay", strProductLog);
	}

	/// <summary>
	/// 切换用户Api
	/// </summary>
	public static void SwitchAccount()
	{
		callSdkApi("SwitchAccount");
	}

	/// <summary>
	/// Shows the toast.
	/// </summary>
	public static void ShowToast(int code)
	{
		log("Unity3D showToast calling...");
		// Calls a method on the current Unity activity rather than on SDK_JAVA_CLASS, so the
		// activity must define showToast.
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("showToast", code);
			}
		}
	}

	#endregion Methods
}
