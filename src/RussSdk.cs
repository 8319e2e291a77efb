/*
 * Static bridge to an Android Java class for login, access token, logout, sharing and invites,
 * plus screen capture for picture sharing. Void calls go through callSdkApi, which opens a handle
 * on SDK_JAVA_CLASS, calls one static method and disposes it. getAccessToken does the same but
 * returns the string from getLoginAccessToken. SharePicture picks a capture coroutine by channel
 * and runs it on GameManager; the coroutine grabs the screen and hands the PNG bytes to the
 * Facebook or VK SDK.
 */
using UnityEngine;
using System.Collections;

public class RussSdk
{
	public static bool IsInitFinish = false;
	private static string SDK_JAVA_CLASS = string.Empty;
	public static void initSDK() {
		
		callSdkApi ("initSDK", new object[]{
		});
	}
	
	//调用java代码
	private static void callSdkApi(string apiName, params object[] args) {
		log ("Unity3D "+apiName+" calling...");

		AndroidJavaClass sdkJavaClass =new AndroidJavaClass(SDK_JAVA_CLASS);
		sdkJavaClass.CallStatic (apiName, args);
		sdkJavaClass.Dispose ();
	}
	
	//登陆
	public static void login() {
		callSdkApi ("Login", new object[]{});
	}
	
	//获取AccessToken
	public static string getAccessToken(){
		log ("Unity3D getAccessToken calling...");
		AndroidJavaClass sdkJavaClass =new AndroidJavaClass(SDK_JAVA_CLASS);
		string ret = sdkJavaClass.CallStatic<string>("getLoginAccessToken");
		sdkJavaClass.Dispose ();
		return ret;
	}
	//注销
	public static void LoginOut()
	{
		callSdkApi("Logout");
	}
	//分享
	public static void ShareApp(string title, string dec)
	{
		callSdkApi("ShareApp", title, dec);
	}

	//邀请好友
	public static void Invite()
	{
		callSdkApi("Invite");
	}
	
	private static void log(string msg){
		Debug.Log (msg);
	}
	
	
	private static string GetPatch{
		get
		{
			if( Application.platform == RuntimePlatform.IPhonePlayer )
			{
				return Application.persistentDataPath+"/AssetBundle/";
			}
			else if(Application.platform == RuntimePlatform.Android)
			{
				return Application.persistentDataPath;
			}
			else
			{
				return Application.dataPath+"/StreamingAssets/AssetBundle/";
			}
		}
	}
	
	
	//分享图片
	public static void SharePicture(ChannelType channel, string dec, int ID = 0)
	{
		// Only Android_FaceBook and Android_VK start a capture; any other channel returns without
		// doing anything.
		switch(channel)
		{
		case ChannelType.Android_FaceBook:
		{
			GameManager.GetInstance().StartCoroutine(GetCaptureFB(dec, ID));
		}
			break;
		case ChannelType.Android_VK:
		{
			GameManager.GetInstance().StartCoroutine(GetCaptreVk(dec, ID));
		}
			break;
		}
	}
	//android平台java代码 结束----------------
	public static void ShareApp()
	{
		
	}
	public static IEnumerator GetCaptureFB(string dec, int ID = 0)
	{
		// Waiting for the end of the frame lets rendering finish, so ReadPixels reads the
		// completed frame instead of a partially drawn one.
		yield return new WaitForEndOfFrame();
		int width = Screen.width;
		int height = Screen.height;
		Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		// Copies the whole screen rectangle from the bottom-left origin into the texture at (0,0),
		// which is why the texture is sized to Screen.width by Screen.height.
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0, true);
		// The PNG bytes are produced before Compress, so the image that gets shared is taken from
		// the uncompressed pixels.
		byte[] imagebytes = tex.EncodeToPNG();
		tex.Compress (false);
		FaceBookSdk.SharePicture(imagebytes, dec, ID);
	}	
	public static IEnumerator GetCaptreVk(string dec, int id = 0)
	{
		// Same capture steps as the Facebook path; only the receiving SDK differs.
		yield return new WaitForEndOfFrame();
		int width = Screen.width;
		int height = Screen.height;
		Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24,false);
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0, true);
		byte[] imagebytes = tex.EncodeToPNG();
		tex.Compress (false);
		VkSdk.SharePicture (imagebytes, dec, id);
	}
	
	
	public static void ShareUrl()//分享网址
	{
		
	}
	private const string FB_JAVA_CLASS = "cn.gamesdk.unity3d.FBGameSdk";//*****unity端导出API名字
	private const string VK_JAVA_CLASS = "cn.gamesdk.unity3d.VKGameSdk";//*****unity端导出API名字
}
