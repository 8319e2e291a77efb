/*
 * Owns the island's building views and the first-time intro. Init binds each view to its
 * Construction and rebuilds the controller's building list. The intro starts with BeginShow, which
 * lowers the water and camera and runs a three-point iTween camera path while StartToShowBuilding
 * pops buildings in order. FinalyChange then eases the camera to its target and records in
 * PlayerPrefs that the intro has run. Other methods find views by type, swap gun models, and pan
 * to a newly opened building once the player panel is free.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BuildViewManager : MonoBehaviour {
    /// <summary>
    /// Set in Start, so GetInstance returns null until this component's Start has run.
    /// </summary>
    private static BuildViewManager instance;
    public List<BuildView> buildViewList = new List<BuildView>();
    public bool FinishInit;
	public GameObject island;						//船岛和海面
	public GameObject islandAni;					//船岛动态方形
	public GameObject Water;
	public GameObject Cars;
	public List<Transform> MovePosList;
	public List<float> GoTimeList;
    public float GoTime = 2;//当前镜头目标时间
	public Vector3[] paths;							//镜头往上的三条路径
	public Vector3[] lastPaths;						//镜头拉近的一条路径
	public Texture2D lightTexture;					//金属光
	public bool IsShowEnd;
	public bool cancelShake;						//是否跳出抖动
	/// <summary>
	/// Indices into buildViewList, in the order the buildings pop up.
	/// </summary>
	public List<int> ShowBuildList;					//需要显示动画的建筑

	//获得当前Instance
    public static BuildViewManager GetInstance() {
        return instance;
    }

	//开始镜头动画
	public IEnumerator BeginShow(){
		SetFrisPos();
		for(int i=0;i<buildViewList.Count;i++)
			buildViewList[i].model.gameObject.SetActive (false);
		yield return new WaitForSeconds (2f);
		MusicManager.instance.Play(AudioConfig.Build_IslandUp);
		iTween.ShakeLocalPosition (BuildingCamera.instance.shakeObject,new Vector3 (1,1,1),10f);//抖动镜头
		yield return new WaitForSeconds (1f);
		float showTime = 0;
		Vector3 Y_wpos = Water.transform.localPosition;
		Vector3 T_wpos = new Vector3 (0, -10, 0);
		Vector3 Y_cpos = BuildingCamera.instance.transform.localPosition;
		Vector3 T_cpos = new Vector3 (-10, 17, -240);
		// showTime grows by deltaTime/3, so the water and camera reach their targets after about 3
		// seconds.
		while (showTime < 1) {
			showTime += Time.deltaTime/3;
			Water.transform.localPosition = Vector3.Lerp (Y_wpos,T_wpos,showTime);
			BuildingCamera.instance.transform.localPosition = Vector3.Lerp(Y_cpos,T_cpos,showTime);
			yield return null;
		}
		yield return new WaitForSeconds (0.5f);
		// MovePosList and paths each need at least three entries; the first three world positions
		// become the climbing path.
		for (int i = 0; i < 3; i++) {
			Vector3 vec = MovePosList[i].transform.position;
			paths[i] = vec;
		}
		CameraMovePath (paths,6f,false,true);//镜头上升路线
		StartCoroutine (StartToShowBuilding ());//开始弹出建筑
		// The path is set to 6 seconds, but after 5 iTween.Stop halts every running tween, cutting
		// the path short before the final approach starts.
		yield return new WaitForSeconds(5f);
		iTween.Stop();
		StartCoroutine (FinalyChange ());//结束
	}

	//镜头抖动
	private IEnumerator ShakeCamera(float shakeStrength = 0.2f, float rate = 14, float shakeTime = 0.4f) {
		float t = 0;
		// t runs from 0 to 1 over shakeTime. The offset circles at angle rate times t, with a
		// radius fading linearly from shakeStrength to 0. With the defaults, 0.4 seconds covers 14
		// radians, a little over two turns.
		float speed = 1.0f / shakeTime;
		GameObject cam = BuildingCamera.instance.shakeObject;
		Vector3 orgPosition = cam.transform.localPosition;
		while (t < 1 && !cancelShake) {
			t += Time.deltaTime * speed;
			cam.transform.localPosition = orgPosition + new Vector3(Mathf.Sin(rate * t), Mathf.Cos(rate * t), 0) *  Mathf.Lerp(shakeStrength, 0, t);
			yield return null;
		}
		// Setting cancelShake ends the loop early; either way the flag is reset and the start
		// position restored.
		cancelShake = false;
		cam.transform.localPosition = orgPosition;
	}

	//推镜头动画
	public void CameraEnd(){
		CameraMovePath (lastPaths,2f,true,false);
	}

	//设置动画值
	public void SetFrisPos(){
		BuildingCamera.instance.transform.localPosition = new Vector3 (-10, 117, -240);
		BuildingCamera.instance.transform.localEulerAngles = new Vector3 (0,0,0);
		Camera.main.transform.localEulerAngles = new Vector3 (10,0,0);
		Water.transform.localPosition = new Vector3 (0,100,0);
		Cars.SetActive (false);
	}

	//没有新手点，
	public void SetNoGuidePos(){
		Camera.main.transform.localEulerAngles = new Vector3 (30,0,0);
	}

	//检测是否需要开场动画
	public bool CheckShowBuildAni(){
		// Returns true once the key written at the end of FinalyChange exists for this player's
		// id.
		if (PlayerPrefs.HasKey (GameManager.GetInstance().GetPlayer().id + "ShowBuildAni")) {
			return true;
		}
		return false;
	}

    void Start() {
        instance = this;
    }

    void Update() {
    }

	//根据路线移动摄影机
	public void CameraMovePath(Vector3[] paths,float time,bool isMoveToPath,bool isOrientToPath,bool isUseSpeed=false,float speed = 0,iTween.EaseType easeType=iTween.EaseType.linear){
		Hashtable ht = new Hashtable();
		ht.Add("path",paths);
		ht.Add("easetype",easeType);
		if(isUseSpeed) ht.Add("speed",speed);
		else ht.Add("time",time);
		ht.Add("islocal",true);
		ht.Add("movetopath",isMoveToPath);
		ht.Add("orienttopath",isOrientToPath);
		ht.Add("oncomplete","CameraMoveEnd");
		ht.Add("oncompletetarget",gameObject);
		iTween.MoveTo(BuildingCamera.instance.gameObject,ht);
	}

	//镜头移动结束,长镜头变短镜头
	private IEnumerator FinalyChange(){
		Vector3 y_pos = BuildingCamera.instance.transform.position;
		Vector3 TarPos = BuildingCamera.instance.TargetVector3;
		Vector3 y_anlge = Camera.main.transform.localEulerAngles;
		Vector3 tar_angle = MovePosList [MovePosList.Count - 1].eulerAngles;
		// Adding 360 to a yaw below 180 lets the lerp toward 360 turn the short way instead of
		// spinning back to 0.
		Vector3 yb_angle = BuildingCamera.instance.transform.eulerAngles;
		if (yb_angle.y < 180) yb_angle.y += 360;
		float t = 0f;
		while(t<1){
			// The duration in seconds is the last GoTimeList entry; for example, 2 gives about 2
			// seconds.
			t += Time.deltaTime / (GoTimeList [GoTimeList.Count - 1]);
			BuildingCamera.instance.transform.position = Vector3.Lerp (y_pos,TarPos,t);
			Camera.main.transform.localEulerAngles = Vector3.Lerp(y_anlge,new Vector3(25,5,0),t);
			BuildingCamera.instance.transform.eulerAngles = Vector3.Lerp(yb_angle,new Vector3(0,360,0),t);
			yield return null;
		}
		iTween.Stop ();
		// Yaw is zeroed afterwards, which matches the 360 the lerp ended on.
		BuildingCamera.instance.transform.eulerAngles = Vector3.zero;
		yield return new WaitForSeconds (1f);
		// Stored under the player id plus ShowBuildAni, the key CheckShowBuildAni looks for.
		PlayerPrefs.SetInt(GameManager.GetInstance().GetPlayer().id + "ShowBuildAni",1);
		Cars.SetActive (true);
		IsShowEnd = true;
	}

	//弹出建筑动画
	private IEnumerator StartToShowBuilding(){
		for (int i = 0; i < ShowBuildList.Count; i++) {
			// Every entry except the last pops right after its effect; the second then waits 1
			// second, the others 0.5. The last shows its effect, waits 1 second, then pops. With
			// four entries the gaps are 0.5, 1, 0.5, then 1 second before the final pop.
			if (i < ShowBuildList.Count - 1) {
				if (i == 1) {
					buildViewList [ShowBuildList [i]].ShowEffect();
					BuildingShow(buildViewList [ShowBuildList [i]]);
					yield return new WaitForSeconds(1);
				} else {
					buildViewList [ShowBuildList [i]].ShowEffect();
					BuildingShow(buildViewList [ShowBuildList [i]]);
					yield return new WaitForSeconds(0.5f);
				}
			} else {
				buildViewList [ShowBuildList [i]].ShowEffect();
				yield return new WaitForSeconds(1);
				BuildingShow(buildViewList [ShowBuildList [i]]);
			}
		}
	}

	//建筑弹射动画
	public void BuildingShow(BuildView build){
		build.GetComponent<Animation>().Play("ShowBuild2");
	}

    public void Init() {
        ConstructionController controller = (ConstructionController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BUILDING);
        // Clearing first means each call leaves exactly one entry per view, in buildViewList
        // order.
        controller.BuildingList.Clear();
        for (int i = 0; i < buildViewList.Count; i++) {
            // Each view's Type value, cast to a byte, is the building id passed to the controller.
            Construction i_Construction = controller.GetBuilding((byte)buildViewList[i].Type);
            buildViewList[i].SetBuildingData(i_Construction);
            controller.BuildingList.Add(i_Construction);
        }
        FinishInit = true;
    }

    public BuildView GetBuildView(BuildingType type) {
        foreach( var i in buildViewList) {
            // Matches on the bound data's type, not the view's Type field, so Init must have run;
            // the first match wins.
            if (type == i.GetBuilding().getBuildingType()) {
                return i as BuildView;
            }
        }
        Debug.LogError("找不到这个建筑的显示对象");
        return null;
    }

	public void ReplaceObj(BuildingType type,int ID){
		// ID is 1-based. Only a view that still has a model is changed, and its old model is
		// destroyed immediately.
		if (buildViewList [ID - 1].model != null) {
			DestroyImmediate (buildViewList [ID - 1].model);
			// Only the four gun types load a new prefab as a child of the view.
			switch (type) {
			case BuildingType.ARCHIBALDGUN:
				buildViewList[ID - 1].model = NGUITools.AddChild (buildViewList[ID - 1].gameObject, ResManager.LoadExist (Config.ComponentItemPath + Config.ArchibaldGun) as GameObject);
				break;
			case BuildingType.BANKGUN:
				buildViewList[ID - 1].model = NGUITools.AddChild (buildViewList[ID - 1].gameObject, ResManager.LoadExist (Config.ComponentItemPath + Config.BankGun) as GameObject);
				break;
			case BuildingType.ROCKETGUN:
				buildViewList[ID - 1].model = NGUITools.AddChild (buildViewList[ID - 1].gameObject, ResManager.LoadExist (Config.ComponentItemPath + Config.RocketGun) as GameObject);
				break;
			case BuildingType.EMPTYGUN:
				buildViewList[ID - 1].model = NGUITools.AddChild (buildViewList[ID - 1].gameObject, ResManager.LoadExist (Config.ComponentItemPath + Config.EmptyGun) as GameObject);
				break;
			}
		}
	}

    public IEnumerator OpenNewBuilding(BuildingType type) {
        // Polls every 0.1 seconds until PlayerPanel is the current panel and the island's build
        // item menu is not shown.
        while (!PanelManager.GetInstance().GetCurrentPanel().name.Equals("PlayerPanel") || PlayerPanel.instance.islandPanel.buildItem.gameObject.activeInHierarchy ) {
            yield return new WaitForSeconds(0.1f);
        }
        GameObject target = buildingController.OpenBuilding(type);
        // The camera target keeps the camera's current height and offsets the building's x and z
        // by the camera's LerpX and LerpZ.
        Vector3 T_pos = new Vector3(target.transform.position.x + BuildingCamera.instance.LerpX, BuildingCamera.instance.transform.position.y, target.transform.position.z + BuildingCamera.instance.LerpZ);
        BuildView view = GetBuildView(type);
        string str = buildingController.GetName((byte)type) + "  " + Config.ConfigString[194];
        TipManager.GetInstance().ShowStringTip(str);
        GameManager.GetInstance().StartCoroutine(BuildingCamera.instance.OpenBuilding(T_pos, view));
    }

    private ConstructionController buildingController {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BUILDING) as ConstructionController; }
    }
}
