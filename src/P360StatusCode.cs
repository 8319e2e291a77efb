using UnityEngine;

/// <summary>
/// Result codes from the Java side. Login and pay codes share values (1 and -1), so read each code
/// by the call it came from.
/// </summary>
public class P360StatusCode {

	 public const int LoginFail=-1;
	 public const int LoginSuccess=1;
	
	//--------------
	 public const int PaySuccess=0;
	 public const int PayFail=1;
	 public const int PayCanel=-1;
	 public const int Paying=-2;

	//Login：	error:4010201;4009911：AccessToken超时：实际上是token 超时，重新login登录调用
	 public const int AcessTokenOutData=4010201;
	 public const int QTOutData=4009911;

	//exitSDK:error:2：退出游戏
	//exitSDK:error:0：取消退出游戏
	 public const int QuitGame=2;
	 public const int QuitGameCanel=0;
	
	//---------
	//Login： error=-1 已经登出，重新login登录调用
	//Login： error=1  :用户登录成功

	//checkPaystatus:error=0:支付成功
	//checkPaystatus:error=1:支付失败
	//checkPaystatus:error=-1:订单取消
	//checkPaystatus:error=-2:正在支付
	
	
	public static bool IsSwichAccount=true;
}
