using UnityEngine;
using System.Collections;

using System;

/// <summary>
/// 安卓云服务静态类
/// </summary>
public class YunOsSDK : MonoBehaviour
{
	#region Fields (1)

	private const string SDK_JAVA_CLASS = "com.aly.ltjd.yos.YunOsSDK";

	#endregion Fields

	#region Methods

	/// <summary>
	/// Creates and disposes a Java class handle per call; apiName must be a static method of
	/// SDK_JAVA_CLASS.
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
	/// Sets the user info.
	/// </summary>
	/// <param name="userid">Userid.</param>
	/// <param name="username">Username.</param>
	public static void setUserInfo(string userid, string username)
	{
		log("Unity3D toSetUserInfo calling...");
		callSdkApi("toSetUserInfo", userid, username);

	}

	/// <summary>
	/// Starts the pay.
	/// </summary>
	/// <param name="bizOrderNo">Order number.</param>
	/// <param name="objname">Objname.</param>
	/// <param name="objprice">Objprice.</param>
	/// <param name="notifyUrl">Notify URL.</param>
	public static void toPay(string bizOrderNo, string objname, string objprice, string notifyUrl)
	{
		log("Unity3D toPay calling...");
		callSdkApi("toPay", bizOrderNo, objname, objprice, notifyUrl);
	}

	/// <summary>
	/// Starts the pay.
	/// </summary>
	/// <param name="index">Index.</param>
	/// <param name="goodsId">Goods identifier.</param>
	/// <param name="objname">Objname.</param>
	/// <param name="objprice">Objprice.</param>
	/// <param name="asyncUrl">Async URL.</param>
	public static void StartPay(int index, string goodsId, string objname, string objprice, string asyncUrl)
	{
		// The index is truncated to a byte, so 300 becomes 44.
		GameManager.GetInstance().StartCoroutine(StartPurchased((byte)index, goodsId, objname, objprice, asyncUrl));
	}

	/// <summary>
	/// Starts the purchased.
	/// </summary>
	/// <returns>The purchased.</returns>
	/// <param name="index">Index.</param>
	/// <param name="goodsId">Goods identifier.</param>
	/// <param name="objname">Objname.</param>
	/// <param name="objprice">Objprice.</param>
	/// <param name="asyncUrl">Async URL.</param>
	public static IEnumerator StartPurchased(byte index, string goodsId, string objname, string objprice, string asyncUrl)
	{
		// Waits for the order to be created on the server; payment starts only if a non-empty
		// orderId came back.
		yield return GameManager.GetInstance().StartCoroutine(chongZhiController.GetPurchasedUrlAndOrder(index, goodsId));

		if (!string.IsNullOrEmpty(chongZhiController.orderId))
		{
			Debug.Log("Yunos  pay " + chongZhiController.orderId + index);
			// The server order id is passed as the business order number, and asyncUrl as the
			// notify URL.
			toPay(chongZhiController.orderId, objname, objprice, asyncUrl);
		}
	}

	/// <summary>
	/// Gets the chong zhi controller.
	/// </summary>
	/// <value>The chong zhi controller.</value>
	public static ChongZhiController chongZhiController
	{
		get
		{
			return (ChongZhiController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ChongZhi);
		}
	}

	#endregion Methods
}
