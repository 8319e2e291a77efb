/*
 * Static bridge from the game's recharge flow to the Android in-app payment class. StartPay runs a
 * coroutine on GameManager that first has the ChongZhi handler fetch an order ID. When one comes
 * back, it calls Pay, which maps the item index to a product name and sends that name with the
 * order ID to Java. Init, Consume and queryInventory forward straight to Java through callSdkApi,
 * which opens and disposes a Java class handle per call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RussPaySdk
{
	//android平台java代码版
	private const string SDK_JAVA_CLASS = "cn.gamesdk.unity3d.InAppSdk";//*****unity端导出API名字

	private static RussPaySdk instance;
	public static RussPaySdk GetInstance()
	{
		if(instance == null)
		{
			instance = new RussPaySdk();
		}
		return instance;
	}
	private static string GetOrderIdUrl = null;
	private static Dictionary<int,string> payItems = new Dictionary<int, string>();
	private static void callSdkApi(string apiName, params object[] args)
	{
		log("Unity3D " + apiName + " calling...");
		AndroidJavaClass sdkJavaClass = new AndroidJavaClass(SDK_JAVA_CLASS);
		sdkJavaClass.CallStatic(apiName, args);
		sdkJavaClass.Dispose();
	}

	//初始化SDK
	public static void Init()
	{
		callSdkApi("Init");
	}
	
	//支付
	public static void Pay(int index, string orderId)
	{
		// The index-to-product table is filled on the first Pay call only; indices 0–5 and 10–19
		// are known, so 6–9 are absent.
		if(payItems.Count == 0)
		{
			payItems.Add(0, "60Gem");
			payItems.Add(1, "360Gem");
			payItems.Add(2, "1020Gem");
			payItems.Add(3, "2040Gem");
			payItems.Add(4, "4200Gem");
			payItems.Add(5, "6000Gem");
			
			payItems.Add(10, "60package");
			payItems.Add(11, "300package");
			payItems.Add(12, "600package");
			payItems.Add(13, "900package");
			payItems.Add(14, "1200package");
			payItems.Add(15, "1800packagee");
			payItems.Add(16, "2400package");
			payItems.Add(17, "3000package");
			payItems.Add(18, "3600package");
			payItems.Add(19, "6000package");
		}
		string itemName = string.Empty;
		// An index not in the table leaves itemName as string.Empty, which is still sent to Java;
		// for example, index 3 sends "2040Gem", while index 7 sends an empty name.
		if(payItems.ContainsKey(index))
		{
			itemName = payItems[index];
		}
		// The byte cast keeps only the low byte, so indices above 255 wrap.
		chongZhiController.indexid = (byte)index;
		callSdkApi("Pay", itemName, orderId);
	}
	
	//消耗
	public static void Consume(string id)
	{
		callSdkApi("Consume", id);
	}
	public static void queryInventory()
	{
		callSdkApi("queryInventory", new object[]{});
	}
	//输出日志
	private static void log(string str)
	{
		Debug.Log(str);
	}

	public static void StartPay(int index, string goodsId)
	{
		GameManager.GetInstance ().StartCoroutine (StartPurchased ((byte)index, goodsId));
	}
	public static IEnumerator StartPurchased(byte index, string goodsId)
	{
		yield return GameManager.GetInstance ().StartCoroutine (chongZhiController.GetPurchasedUrlAndOrder (index, goodsId));
		// Pay runs only when the controller left a non-empty orderId after the order request
		// finished.
		if (!string.IsNullOrEmpty (chongZhiController.orderId)) {
			RussPayCallMessage.PurchasePrice = string.Empty;
			Pay (index, chongZhiController.orderId);
		}
	}
	public static ChongZhiController chongZhiController{ get { return (ChongZhiController)GameManager.GetInstance ().GetPlayer ().GetHandler (HandlerType.ChongZhi);}}
}
