/*
 * Animates a UISlider toward a target value in fixed steps and shows the school handler's
 * percentage beside it. Awake registers the component as a static instance, so the last one to
 * wake is the one GetInstance returns.
 */
using UnityEngine;

public class CaptainSliderAni : MonoBehaviour {

	public UISlider slider;
	private float StartValue;
	public float FinalValue;
	public float NowTime;
	public float timeInterval = 0.05f;
	public UILabel Label_Chance;
	private float valueInterval;
	bool CanRoll = false;
	private static CaptainSliderAni instance;
	public static CaptainSliderAni GetInstance()
	{
		return instance;
	}
	// Use this for initialization
	void Awake () {
	
		instance = this;

	}
	
	// Update is called once per frame
	void Update () {
		// Every timeInterval seconds the slider moves by a tenth of the total change. Example: 0.2
		// to 0.7 is a change of 0.5, so it moves 0.05 per tick; at the default 0.05 s this takes
		// about ten ticks, or half a second. An overshoot is clamped to FinalValue.
		if(CanRoll == true && NowTime <= Time.time){
			NowTime = Time.time + timeInterval;
			slider.value += valueInterval / 10;
			if(valueInterval > 0 && slider.value >= FinalValue){
				CanRoll = false;
				slider.value = FinalValue;
			}
			else if(valueInterval < 0 && slider.value <= 0){
				CanRoll = false;
			}
		}
	}

	public void SetValue(float value){

		StartValue = slider.value;
		FinalValue = value;
		valueInterval = FinalValue - StartValue;
		CanRoll = true;
		// The label caps at "100%" even if NowSliderValue is higher.
		if( schoolController.NowSliderValue <= 100){
			Label_Chance.text = schoolController.NowSliderValue + "%";
		}
		else{
			Label_Chance.text = "100%";
		}
	}
	/// <summary>
	/// Restarts rolling with the step left by the last SetValue call.
	/// </summary>
	public void Begain(){
		CanRoll = true;
	}
	SchoolHandler schoolController{
		get{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.School) as SchoolHandler;
		}
	}
}
