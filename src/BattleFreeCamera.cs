/*
 * Turns and raises a battle camera around a target transform, using drag angles scaled by a factor
 * for each axis. Awake registers the static instance and derives sensitivity from screen width. It
 * also weakens horizontal turning on mobile, and switches to the PvP target unless the battle
 * controller uses the default view.
 */
using UnityEngine;

public class BattleFreeCamera : MonoBehaviour
{
	public Transform targetTrans; 		// position
	public Transform targetTransPvp;
	public Camera mainCamera; 			// main camera
	
	private float rotateTime; 									// the rotate time 
	private float dragAngleX;
	private float dragAngleY;
	public float horizontalRotateModulus = 1; //modulus is multiple by the dragAngle
	public float verticalRotateModulus = 1; //modulus is multiple by the dragAngle
	
	// camera height
	public int minHight = 15 ; //minimum attitude
	public int maxHight = 300; //maximum attitude
	
	// camera field of view
	public int minFieldView = 20; //minimum visual field
	public int maxFieldView = 100;//maximum visual field
	
	private float startDistance;
	private float currentDistance;
	
	public static BattleFreeCamera instance;
	
	private float sensitive;

	private bool canOperate;

	private BattleController battleController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController;
		}
	}
	
	void Awake(){
		instance = this;

		// For example, a 1920-pixel-wide screen gives 2/1920, about 0.00104 per pixel.
		sensitive  = 2.0f/Screen.width;

	

		switch(Application.platform)
		{
		case RuntimePlatform.IPhonePlayer:
		case RuntimePlatform.Android:
		case RuntimePlatform.WP8Player:
			// For example, a factor of 1 becomes 0.2.
			horizontalRotateModulus /= 5.0f;
			break;
		}

		if(!battleController.IsUseDefaultView())
		{
			targetTrans = targetTransPvp;
		}
	}
	
	/// <summary>
	///  rotate camera
	/// </summary>
	
	void RotateCameraHorizontal(){
		rotateTime -= Time.deltaTime;

		horizontalRotateModulus = Mathf.Clamp01(horizontalRotateModulus);

		if(Mathf.Abs(dragAngleX) >= Mathf.Abs(dragAngleY))
		{
			// Lerp clamps t to [0,1], so the turn fades to zero as rotateTime counts down;
			// rotateTime 0.5, dragAngleX 30 and factor 0.2 give a 3-degree turn.
			transform.RotateAround(targetTrans.position,targetTrans.up ,Mathf.Lerp(0.0f , dragAngleX * horizontalRotateModulus ,rotateTime));

		}
	}


	public void RotateCameraVertical()
	{
		verticalRotateModulus = Mathf.Clamp01(verticalRotateModulus);
		
		if(Mathf.Abs(dragAngleX) < Mathf.Abs(dragAngleY))
		{
			Vector3 pos = transform.localPosition;
			// Height changes only while it already lies inside the limits; outside them the camera
			// stays where it is.
			if(pos.y >= minHight && pos.y <= maxHight)
			{
				// For example, y 100, dragAngleY 40, factor 1 and rotateTime 0.5 give a new height
				// of 80.
				float tempPos = pos.y - Mathf.Lerp(0.0f , dragAngleY * verticalRotateModulus ,rotateTime);
				pos.y = Mathf.Clamp(tempPos , minHight , maxHight);
				transform.localPosition = pos;
				transform.LookAt(targetTrans.position);
			}
		}
	}
	
	public void SetCanOperate(bool isOperate)
	{
		canOperate = isOperate;
		if(battleController.IsChangeViewEnable())
		{

		}
	}
	
	public bool IsOperate()
	{
		return canOperate;
	}
	
	
	
	private float ClampAngle(float angle,float min,float max)
	{
		// Wraps by one turn only: -400 becomes -40, and the result is then clamped.
		if(angle < -360){
			angle += 360;
		}
		if(angle > 360){
			angle -= 360;
		}
		return Mathf.Clamp(angle ,min , max);
	}
	
	
}
