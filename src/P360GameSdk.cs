/*
 * Static wrapper that forwards game calls to the Java class cn.p360.gamesdk.unity3d.P360GameSdk on
 * Android through Unity's AndroidJavaClass. Most public methods fire a void static Java method
 * through callSdkApi. The three getters instead call a string-returning static method directly and
 * return its result. Every call creates a fresh AndroidJavaClass, invokes one static method and
 * disposes it, so no Java handle is kept between calls; each call logs its name first.
 */
using UnityEngine;

public class P360GameSdk : MonoBehaviour {

	//----------android平台java代码 开始----------------
	
	//android平台java代码版
	//unity端导出API名字
	private const string SDK_JAVA_CLASS = "cn.p360.gamesdk.unity3d.P360GameSdk";
	
	//调用java代码
	private static void callSdkApi(string apiName, params object[] args) {
		log ("Unity3D "+apiName+" calling...");
		// The Java class is looked up by its fully qualified name, and apiName must match a public
		// static method there that takes the given arguments; Dispose releases the reference right
		// after the call.
		AndroidJavaClass sdkJavaClass =new AndroidJavaClass(SDK_JAVA_CLASS);
		sdkJavaClass.CallStatic (apiName, args);
		sdkJavaClass.Dispose ();
	}
	
	private static void log(string msg){
		print (msg);
	}
	
	//----------android平台java代码 结束----------------
	
	//初始化SDK
	public static void initSDK() {
	}
	
	//登陆
	public static void login() {
		callSdkApi ("login");
	}
	
	//获取accessToken
	public static string getAccessToken(){
		log ("Unity3D getAccessToken calling...");
		AndroidJavaClass sdkJavaClass =new AndroidJavaClass(SDK_JAVA_CLASS);
		string ret = sdkJavaClass.CallStatic<string>("getAccessToken");
		sdkJavaClass.Dispose ();
		return ret;
	}
	
	//获取360sid
	public static string getSid(){
		log ("Unity3D getSid calling...");
		AndroidJavaClass sdkJavaClass =new AndroidJavaClass(SDK_JAVA_CLASS);
		string ret = sdkJavaClass.CallStatic<string>("getSid");
		sdkJavaClass.Dispose ();
		return ret;
	}
	
	//获取360昵称
	public static string getNikename(){
		log ("Unity3D getgetNikename calling...");
		AndroidJavaClass sdkJavaClass =new AndroidJavaClass(SDK_JAVA_CLASS);
		string ret = sdkJavaClass.CallStatic<string>("getNikename");
		sdkJavaClass.Dispose ();
		return ret;
	}
	
	//支付
	public static void pay(int moneyAmount, string productName, string productId, string backUrl,
		                   string appName, string userName, string userId, string appExt) {
		// moneyAmount is sent as a string, so the Java method receives eight String arguments; for
		// example, 600 becomes "600".
		callSdkApi("pay", moneyAmount.ToString(), productName, productId, backUrl, appName, userName, userId, appExt);
	}
	
	//绑定360游戏中心下角标
	public static void setQihooUserInfo(string id, string name, string nick) {
		log ("Unity3D setQihooUserInfo calling...");
		log ("id="+id+",name="+name+",nick="+nick);
		callSdkApi("setQihooUserInfo", id, name, nick);
	}
	
	//退出SDK
	public static void exitSDK() {
		callSdkApi("exitSDK");
	}
		
	//换个账号账号
	public static void SwitchAccount() {
		callSdkApi("SwitchAccount");
	}
	
	//提交游戏积分
	public static void uploadScore(int score){}
	
	
}
