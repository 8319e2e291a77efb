using UnityEngine;

/// <summary>
/// The same numeric values mean different things per callback: 1 is init success but login failure.
/// </summary>
public class YouLongStatusCode : MonoBehaviour {


	//InitSDK,Login时回调
	public const int INIT_SUCCESS = 1;/*初始化成功*/
	public const int INIT_FAIL = 0;/*初始化失败*/

	public const int LOGIN_SUCESS = 0;/*登陆成功*/
	public const int LOGIN_FAIL = 1;/*登陆失败*/

	public const int PAY_SUCESS = 1;/*支付成功*/


	public const int KEY_OUT_GAME = 0;/*退出游戏*/
}
