/*
 * Holds log-level numbers and the callbackType strings that SDK callback JSON can carry.
 * YouLongCallbackController routes only some of these types.
 */
using UnityEngine;

public class YouLongConstants : MonoBehaviour {
	public const int LOGLEVEL_ERROR = 0;
	public const int LOGLEVEL_WARN = 1;
	public const int LOGLEVEL_DEBUG = 2;

	public const string CALLBACKTYPE_InitSDK = "InitSDK";
	public const string CALLBACKTYPE_Login = "Login";
	public const string CALLBACKTYPE_Logout = "Logout";
	/// <summary>
	/// FloatMenu, UserCenter, EnterUI, UPointCharge, the UC vip types, PersonInfo and
	/// AutoLoginFailed have no case in YouLongCallbackController's switch, so those callbacks fall
	/// through unhandled.
	/// </summary>
	public const string CALLBACKTYPE_FloatMenu = "FloatMenu";
	public const string CALLBACKTYPE_UserCenter = "UserCenter";
	public const string CALLBACKTYPE_EnterUI = "EnterUI";
	public const string CALLBACKTYPE_Pay = "Pay";
	public const string CALLBACKTYPE_UPointCharge = "UPointCharge";
	public const string CALLBACKTYPE_IsUCVip = "IsUCVip";
	public const string CALLBACKTYPE_GetUCVipInfo = "GetUCVipInfo";
	public const string CALLBACKTYPE_ExitSDK="ExitSDK";
	public const string CALLBACKTYPE_GetPersonInfo = "PersonInfo";
	public const string CALLBACKTYPE_AutoLoginFailed = "AutoLoginFailed";
}
