/*
 * Forwards Unity calls to an Android Java class through one lazily created AndroidJavaObject. Each
 * public method calls callSdkApi with a Java method name and an argument array. That array usually
 * starts with the receiving GameObject name and the name of the handler the Java side should
 * message back, and these names match methods on CyteNiaCallbackController.
 */
using System;
using UnityEngine;

public class SDKInterface:MonoBehaviour  
{  
    /// <summary>
    /// Created on first use and then reused. While construction keeps failing it stays null, and
    /// each call is skipped after a log line.
    /// </summary>
    private AndroidJavaObject mAndroidObj = null;
    private const string SDK_JAVA_CLASS = "com.galvevex.cn.implement.SDKUnityExternalInterface";
  
    private void callSdkApi(string apiName, params object[] args)  
    {  
          log("Unity3D " + apiName + " calling...");
          // Construction is retried on every call until it succeeds.
          if (this.mAndroidObj == null)
          {
            try {
                  this.mAndroidObj = new AndroidJavaObject(SDK_JAVA_CLASS, new object[0]);
                  Debug.Log(("SDKUnityExternalInterface》》" + apiName) + "《《ok");
              }
              catch (Exception) {
                  Debug.Log(("SDKUnityExternalInterface》》" + apiName) + "《《catch");
              }
           }
        if (this.mAndroidObj != null)
        {
            // The elements of args become the Java method's arguments; any return value is
            // ignored.
            this.mAndroidObj.Call(apiName, args);
        }
    }

    private static void log(string msg)  
    {  
        MonoBehaviour.print(msg);
    }  

    public  void SDKInit(string objName,string ext)  
    {  
        this.callSdkApi("SDKInit", new object[]{objName, "onInitCallBack", ext});
        Debug.Log("Try SDKInit>>>>>>>>>11111111"+ext);
    }

    public  void SetLogout(string objName)  
    {  
        this.callSdkApi("SetSDKLogout", new object[]{objName, "onLogoutSDKCallBack"});
    }
  
    public  void SDKLogin(string objName,string ext)  
    {  
        this.callSdkApi("SDKLogin", new object[]{objName, "onLoginCallBack", ext});
 	 } 

     public  void SDKCreateRoleInfo(string ext) 
     { 
        this.callSdkApi("SDKCreateRoleInfo", new object[]{ext});
     } 

      public  void SDKEnterGameInfo(string ext) 
     { 
        this.callSdkApi("SDKEnterGameInfo", new object[]{ext});
     }

     public  void FacebookShareUrl(string objName,string ext) 
      { 
        // Both share methods call the same Java method. Only the handler name differs, and it
        // decides whether the URL or the picture handler receives the result.
        this.callSdkApi("facebookShare", new object[]{objName, "onFaceBookShareUrlCallBack", ext});
      }

     public  void FacebookSharePicture(string objName,string ext) 
      { 
        this.callSdkApi("facebookShare", new object[]{objName, "onFaceBookSharePictureCallBack", ext});
      } 
 
     public void SDKLogout(string objName,string ext)  
    {  
        this.callSdkApi("SDKLogout", new object[]{objName, "onLogoutCallBack", ext});
    }
  
    public  void SDKUserCenter(string ext)  
    {
          Debug.Log("SDKUserCenter"+ext);
          this.callSdkApi("SDKUserCenter", new object[]{ext});
    }

    public  void SDKPay(string objName, string serverId,string gameid,string userId,string productId,string gameCustomInfo,string price)  
    { 
        // Eleven arguments are sent: objName, the handler name, the six given values, and three
        // trailing empty strings.
        this.callSdkApi("SDKPay", new object[]{ objName, "onPayCallBack", serverId,gameid,userId,productId,gameCustomInfo,price,"","",""});
    }

    public void OKSDKExit(string objName)
    {
         this.callSdkApi("SDKExit", new object[]{objName, "onExitCallBack",""}); 
    }
}  
