/*
 * Static state shared by the SDK callback handlers: a debug log switch, init and login flags, and
 * the login token.
 */
using UnityEngine;

public class YouLongConfig : MonoBehaviour
{
	#region Fields (5)

	public static bool isDebug = false;
	public static bool inited = false;
	public static bool logined = false;

	public static string token = string.Empty;
	public static string uid = string.Empty;

	#endregion Fields
}
