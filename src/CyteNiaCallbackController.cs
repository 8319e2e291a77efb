/*
 * Receives string messages from the native SDK layer, each addressed to a handler by method name,
 * and turns them into game state: the token, user id and login flag on shared static fields, share
 * mission rewards, relogin coroutines, and a refresh of the current panel. Most handlers parse a
 * JSON payload with JsonMapper and branch on its "result" field. Android handlers read that field
 * as an integer or as a word, while iOS handlers read it as a string. Start keeps one instance
 * alive across scene loads so messages always have a receiver. getlocallanguageback sets
 * curlanguage, a static language key.
 */
using System.Collections;
using UnityEngine;

public class CyteNiaCallbackController : MonoBehaviour {
	 /// <summary>
	 /// The first instance to run Start; any later copy destroys itself in Start.
	 /// </summary>
	 private static CyteNiaCallbackController  instance;

      /// <summary>
      /// Language key, "Chinese" until getlocallanguageback matches a known locale tag.
      /// </summary>
      public static string curlanguage = "Chinese";

	void Start () {
		// A second copy, for example one brought in by reloading a scene that holds this
		// component, is removed so only one receiver exists.
		if (instance != null) {
			Destroy (gameObject);
		} else {
			instance = this;
			DontDestroyOnLoad (gameObject);
		}
	}

    public void OnGameSdkCallback(string jsonstr)
    {

    }

     /// <summary>
     /// sdk初始化回调接口
     /// </summary>
     /// <param> msg:{"ext":"Init","result":1} </param>
     public void onInitCallBack(string msg)
     {
               // The cast expects "result" to be stored as a JSON number; a string value would
               // throw.
               JsonData json = JsonMapper.ToObject(msg);
               int resultCode  = (int) json ["result"];
                if(resultCode  == 1)
                {
                      Debug.Log("CyteNia >>>> CallBack Init Ok");
                      // The logout listener is registered only after a successful init.
                      CyteniaGameSDK.SetLogout();
                }
                else
                {
                      Debug.Log("CyteNia >>>> CallBack Init Fail");
                }
               // The refresh runs on both success and failure.
               PanelManager.GetInstance().RefrushCurrentPanel();
     }

	/// <summary>
	/// 退出登录回调接口
	/// </summary>
	/// <param> msg:{"ext":"Logout","result":1} </param>

    public void onLogoutCallBack(string msg)
    {
              JsonData json = JsonMapper.ToObject(msg);
              int resultCode =(int) json["result"];
              if (resultCode ==1)
              {
                       Debug.Log("CyteNia >>>> CallBack  Logout Ok");
                      // Session state is cleared before ReLogin starts; on any result other than 1
                      // nothing is cleared, but the panel still refreshes.
                      CyteniaGameSDK.token  =string.Empty;
                      CyteniaConfig.islogin  = false;
                      GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ReLogin());

              }
             PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// Coroutine form: it waits for ReLogin to finish, then requests a new SDK login. Any result
    /// other than 1 does nothing.
    /// </summary>
    public IEnumerator onLogoutSDKCallBack(string msg)
     {
               JsonData json = JsonMapper.ToObject(msg);
               int resultCode =(int) json["result"];

               if(resultCode ==1)
               {
                        // The yield on the coroutine that GameManager started makes Login run only
                        // after ReLogin has completed.
                        yield return GameManager.GetInstance().StartCoroutine (AccountControl.GetInstance().ReLogin());
                        CyteniaGameSDK.Login();
               } 
	}

	/// <summary>
	/// 登录回调接口
	/// </summary>
	/// <param> msg:{"ext":"Login","result":1,"token":"xxxx","userId":"xxxx"} </param>

    public void onLoginCallBack(string msg)
    {
              JsonData json = JsonMapper.ToObject(msg);
              int resultCode = (int) json ["result"];
              // Token and user id are stored before the result is checked, so a failed login still
              // overwrites them with whatever the message carries.
              string token  = (string) json ["token"];
              CyteniaGameSDK.token = token;
              string userId = (string) json ["userId"];
              CyteniaGameSDK.userid = userId;
            
               if(resultCode ==1)
               {
                    Debug.Log("CyteNia >>>> CallBack Login Ok");
                    CyteniaConfig.islogin =true;
               }
               else{
                    Debug.LogError("CyteNia >>>> CallBack Login Fail");
                    CyteniaConfig.islogin =false;
               }

               PanelManager.GetInstance().RefrushCurrentPanel();
    } 

     /// <summary>
    /// 退出游戏接口
     /// </summary>

    public void onExitCallBack()
    {
        GameManager.GetInstance().StartCoroutine (GameManager.GetInstance().Quite ());
        PanelManager.GetInstance().RefrushCurrentPanel();
    }


     /// <summary>
     /// 分享图片回调
     /// </summary>
     /// <param> msg:{"result":"cancle","missionid":"1"} </param>
    public void onFaceBookSharePictureCallBack(string msg)
    {
              JsonData json = JsonMapper.ToObject(msg);
              // Here result is a word ("success" or "fail"), not a number, and missionid arrives
              // as text that int.Parse turns into a number, throwing on non-numeric text.
              string resultCode =(string) json ["result"];
              string missId    =(string) json["missionid"];
              if(resultCode.Equals("success"))
              {
                      int id = int.Parse(missId);
                      // Only ids 1 to 3 are credited, so "missionid":"2" calls
                      // ApplyShareCurMissionItem(2). Any other id still ends loading and refreshes
                      // the panel.
                      switch(id)
                      {
                             case 1:
                              ShareMissionAction.GetInstance.ApplyShareCurMissionItem(1);
                               break;
                             case 2:
                              ShareMissionAction.GetInstance.ApplyShareCurMissionItem(2);
                               break;
                             case 3:
                              ShareMissionAction.GetInstance.ApplyShareCurMissionItem(3);
                               break;
                             default:
                             break;
                      }

                     LoadingControl.GetInstance().EndLoading(1);
                     PanelManager.GetInstance().RefrushCurrentPanel();
              }
              else if(resultCode.Equals("fail"))
              {
                    // On "fail" loading is closed with no panel refresh. Any other word is only
                    // logged, and loading is not closed.
                    LoadingControl.GetInstance().EndLoading(1);
              }
              else
              {
                   Debug.Log("分享返回的类型不对 >"+msg);
              }
              
    }

      /// <summary>
      ///分享地址回调
      /// </summary>
     /// <param> msg:{"result":"success","missionid":"1"} </param>

    public void onFaceBookShareUrlCallBack(string msg)
    {
              JsonData json = JsonMapper.ToObject(msg);
              string resultCode =(string) json ["result"];
              if(resultCode.Equals("success"))
               {
                     LoadingControl.GetInstance().EndLoading(1);
                     // Always credits mission 1; a missionid in the message is not read.
                     ShareMissionAction.GetInstance.ApplyShareCurMissionItem(1);
                     PanelManager.GetInstance().RefrushCurrentPanel();
              }
              else if(resultCode.Equals("fail"))
              {
                    LoadingControl.GetInstance().EndLoading(1);
              }
              else
              {
                   Debug.Log("分享返回的类型不对 >"+msg);
              }
              
    }



	/// <summary>
	/// 支付回调
	/// </summary>

    public void onPayCallBack(string msg)
    {
        JsonData json = JsonMapper.ToObject(msg);
        // The payment outcome is only logged; apart from the refresh, no game state changes here.
        int resultCode = (int) json ["result"];
        if (resultCode == 1)
        {
             Debug.Log("CyteNia >>>> CallBack Pay Ok");
        }
        else
        {
             Debug.Log("CyteNia >>>> CallBack Pay Fail");
        }

        PanelManager.GetInstance().RefrushCurrentPanel();

    }

    private void log(string msg)  
    {  
        MonoBehaviour.print(msg);
    }  

    #region IOS cb

       /// <summary>
    /// 登录回调
    /// </summary>
    public void IOS_onLoginCallBack(string msg)
    {
        Debug.Log("msg="+msg);
        JsonData json = JsonMapper.ToObject(msg);
        // iOS sends result as text, for example "1", so it is parsed with int.Parse rather than
        // cast; non-numeric text throws.
        string resultCode = (string) json ["result"];
        string token = (string) json ["token"];
         CyteniaGameSDK.token = token;
        string userId = (string) json ["userId"];
        CyteniaGameSDK.userid = userId;

        if(int.Parse(resultCode) == 1) 
        {
            Debug.Log("CyteNia >>>> CallBack Login Ok");
            CyteniaConfig.islogin =true;
        }
        else {
            Debug.LogError("CyteNia >>>> CallBack Login Fail");
            CyteniaConfig.islogin =false;
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
          
    }
    /// <summary>
    /// 苹果支付回调
    /// </summary>
    /// <param> msg: {"result","ext"}</param>
    public void IOS_onPayCallBack(string msg)
    {
        JsonData json = JsonMapper.ToObject(msg);
        string resultCode = (string) json ["result"];
         // Compared as the string "1", with no numeric parsing.
         if(resultCode.Equals("1"))
        {
             Debug.Log("CyteNia >>>> CallBack Pay Ok");
        }
        else
        {
             Debug.Log("CyteNia >>>> CallBack Pay Fail");
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
        
    }

    /// <summary>
    /// 退出登录回调
    /// </summary>
    public void IOS_onLogoutCallBack()
    {
         // There is no payload. The session is always cleared and ReLogin started, with no panel
         // refresh.
         Debug.Log("CyteNia >>>> CallBack  Logout Ok");
        CyteniaGameSDK.token  =string.Empty;
        CyteniaConfig.islogin  = false;
         GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ReLogin());
    }

    public void IOS_onShare(string msg)
    {
        JsonData json = JsonMapper.ToObject(msg);
        string resultCode =(string) json ["result"];
        // iOS carries the mission id in "ext". A result other than "1" still closes loading and
        // refreshes the panel.
        string missId    =(string) json["ext"];
        if(resultCode.Equals("1"))
        {
              int id = int.Parse(missId);
              switch(id)
              {
                     case 1:
                      ShareMissionAction.GetInstance.ApplyShareCurMissionItem(1);
                       break;
                     case 2:
                      ShareMissionAction.GetInstance.ApplyShareCurMissionItem(2);
                       break;
                     case 3:
                      ShareMissionAction.GetInstance.ApplyShareCurMissionItem(3);
                       break;
                     default:
                     break;
              }

             LoadingControl.GetInstance().EndLoading(1);
             PanelManager.GetInstance().RefrushCurrentPanel();
        }
        else
        {
             LoadingControl.GetInstance().EndLoading(1);
             PanelManager.GetInstance().RefrushCurrentPanel();
        }
    }

    public void getlocallanguageback(string msg)
    {
        // Both hyphen and underscore tag forms are matched. For example "zh-HK" gives "Chinesetw"
        // and "th_TH" gives "Thailand". An empty or unmatched tag leaves curlanguage unchanged.
        if(string.IsNullOrEmpty(msg))
        {
             Debug.Log("getlocal msg  is  null "+msg);
        }
        else if(msg.Equals("zh-Hans-CN"))
        {
            curlanguage = "Chinese";
             Debug.Log("getlocal msg  is  jianti");
        }else if(msg.Equals("zh-Hant-CN"))
        {
            curlanguage = "Chinesetw";
             Debug.Log("getlocal msg  is fanti");
        }else if(msg.Equals("zh_CN"))
        {
            curlanguage = "Chinese";
             Debug.Log("getlocal msg  is  jianti");
        }
        else if(msg.Equals("zh-TW"))
        {
            curlanguage = "Chinesetw";
             Debug.Log("getlocal msg  is fanti");
        }
        else if(msg.Equals("zh-HK"))
        {
             curlanguage="Chinesetw";
             Debug.Log("getlocal msg  is fanti");
        }
        else if(msg.Equals("th_TH"))
        {
             curlanguage="Thailand";
             Debug.Log("getlocal msg  is Thai");
        }
    }
#endregion
	
}
