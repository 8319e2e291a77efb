/*
 * Two process-wide static flags, inited and logined, both starting false.
 */
using UnityEngine;

public class P360Config{
	
	public static bool inited = false;
	public static bool logined = false;

}
