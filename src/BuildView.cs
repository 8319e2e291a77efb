/*
 * Represents one building in the island scene. Its Construction data is bound from outside. A
 * click passes through the pop-up animation check, the guide check and the camera state before
 * reaching IslandPanel and any ClickOnMe subscribers. A click that gets through also plays the
 * click clip and a sound chosen by building type, and ShowEffect spawns short-lived smoke with the
 * upgrade sound.
 */
using System;
using UnityEngine;

public class BuildView : MonoBehaviour {
    public delegate void EventHandler(GameObject e);
    /// <summary>
    /// Set in the inspector; BuildViewManager.Init casts it to a byte id to fetch this view's
    /// Construction.
    /// </summary>
    public BuildingType Type=BuildingType.MAINBASE;
    public int id = 0;
    public GameObject model;
    public event EventHandler ClickOnMe;
    private Construction buildingData;
    public Transform effectPos;					//特效位置
    public Transform NameTarget;  //名字飘字
	public Animation showBuildingAni;	//建筑显示动画

    private GuideController guideController {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE) as GuideController; }
    }

	void Update(){
		// Pressing V replays the pop-up animation at any time.
		if (Input.GetKeyDown(KeyCode.V)) {
			GetComponent<Animation>().Play("ShowBuild2");
		}
	}

    public void SetBuildingData(Construction data) {
        buildingData = data;
    }

    public void SetId(int tId) {
        id = tId;
    }

    public Construction GetBuilding() {
        return buildingData;
    }


    public void OnClick() {
        
		// Clicks are ignored while the pop-up animation is still playing.
		if (showBuildingAni.animation.name.Equals ("ShowBuild2") && showBuildingAni.isPlaying) {
			return;
		}

        // The guide controller can refuse the click, in which case tip 40013 shows instead.
        if (!guideController.CheckBuilding(buildingData)) {
            TipManager.GetInstance().ShowTip(40013);
            return;
        }

        // When the camera accepts clicks, a closed building stops here, which also skips
        // ClickOnMe. An open building is selected in IslandPanel and animated.
        if (BuildingCamera.instance.CanClick && IslandPanel.GetInstance() != null) {
            if (buildingData.GetBuildingState() == BuildingState.CLOSED) {
                return;
            }
            IslandPanel.GetInstance().ClickBuildView(this);
            PlayAni();
        }
        if (ClickOnMe != null) {
            // Subscribers still get the click while the camera is locked, and selection happens
            // here only in that case, so a building is never selected twice.
            if (!BuildingCamera.instance.CanClick && IslandPanel.GetInstance() != null) {
                IslandPanel.GetInstance().ClickBuildView(this);
            }
            ClickOnMe(gameObject);
        }
    }

    private void PlayAni() {
        Animation ni = GetComponent<Animation>();
        // Any clip already playing blocks both the click clip and the sound.
        if (ni && ni.isPlaying) {
            return;
        }
        if (ni) {
            ni.Play("ClickOnBuilding");
        }

        if (MusicManager.instance != null)
        {
            // Types with no case, such as the gun types, play no sound.
            switch( buildingData.getBuildingType() )
            {
                case BuildingType.MAINBASE:
                    MusicManager.instance.Play(AudioConfig.commanderCenter);
                    break;
                case BuildingType.SHIPHOUSE:
                    MusicManager.instance.Play(AudioConfig.shipHall);
                    break;
                case BuildingType.GOLDMINE:
                    MusicManager.instance.Play(AudioConfig.forge);
                    break;
                case BuildingType.OILMINE:
                    MusicManager.instance.Play(AudioConfig.refinery);
                    break;
                case BuildingType.PRECISIONPARTMINE:
                    MusicManager.instance.Play(AudioConfig.siliconFactory);
                    break;
                case BuildingType.COLORMETALMINE:
                    MusicManager.instance.Play(AudioConfig.Build_Metal_Factory);
                    break;
                case BuildingType.STEELMINE:
                    MusicManager.instance.Play(AudioConfig.ironOre);
                    break;
                case BuildingType.BAR:
                    MusicManager.instance.Play(AudioConfig.Build_Activity);
                    break;
                case BuildingType.CAPTAINSCHOOL:
                    MusicManager.instance.Play(AudioConfig.Build_Academy);
                    break;
                case BuildingType.SHOP:
                    MusicManager.instance.Play(AudioConfig.Build_Shop);
                    break;
                case BuildingType.GRADUATESCHOOL:
                    MusicManager.instance.Play(AudioConfig.Build_Institute);
                    break;
                case BuildingType.FIGHTHOUSE:
                    MusicManager.instance.Play(AudioConfig.Build_FightCenter);
                    break;
            }
        }
	}

	//建筑升级特效
	public void ShowEffect(){
		MusicManager.instance.Play(AudioConfig.Build_buildUp2);
		GameObject effect = Resources.Load("Prefabs/ParticleEffect/" + EffectConfig.BuildingSmoke) as GameObject;
		// The spawned copy keeps the prefab's own rotation and is destroyed after 8 seconds.
		GameObject go = Instantiate(effect,effectPos.position,effect.transform.rotation) as GameObject;
		Destroy(go,8f);
	}
}
