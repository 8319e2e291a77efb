/*
 * Parses JSON SDK callbacks in the same shape as the YouLong controller but routes only the Pay
 * type. It compares the code against PayStatu values and logs which outcome occurred. Start keeps
 * one instance alive across scene loads.
 */
using System.Collections.Generic;

using UnityEngine;

public class YunOSCallbackController : MonoBehaviour
{


	private static YunOSCallbackController instance;
	private static Dictionary<string, int> sAnimaSeqMap = null;


	#region Methods

	private void log(string msg)
	{
		print(msg);
	}

	/// <summary>
	/// 外部回调程序
	/// </summary>
	/// <param name="jsonstr">Jsonstr.</param>
	public void OnGameSdkCallback(string jsonstr)
	{
		log("YouLongCallbackController - OnGameSdkCallback message: jsonstr=" + jsonstr);
		JsonData data = JsonMapper.ToObject(jsonstr);
		string callbackType = (string)data["callbackType"];
		int code = (int)data["code"];
		JsonData datas = data["data"];

		switch (callbackType)
		{
		case "Pay":
		{
				OnPayCallback(code, datas);
				break;
			}
		}
	}
	 /// <summary>
	 /// These are the pay result codes this controller recognises. They differ from
	 /// YouLongStatusCode, where pay success is 1 rather than 9000.
	 /// </summary>
	 public enum PayStatu
    {
        isOk=9000,
        isFailed=4000,
        orderISInvalid=6001,
        userCancel=6002,
        networkError=8000,
    }


	private void OnPayCallback(int code, JsonData state)
	{
		// The flag is cleared for every pay callback. A code matching no PayStatu value is neither
		// logged nor otherwise handled.
		GameManager.IsChongZhi = false;
		if (code ==(int)PayStatu.isOk)
		{
			log("YunOs  Pay is OK");
		}
		else  if (code ==(int)PayStatu.isFailed)
		{
			log("YunOs  Pay is isFailed");
		}
		else if (code ==(int)PayStatu.networkError)
		{
			log("YunOs  Pay networkError");
		}
		else if (code ==(int)PayStatu.userCancel)
		{
			log("YunOs  Pay userCancel");
		}
		else if (code ==(int)PayStatu.orderISInvalid)
		{
			log("YunOs  Pay orderISInvalid");
		}
	}

	private void Start()
	{
		if (instance != null)
		{
			Destroy(gameObject);
		}
		else
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}

	#endregion Methods
}
