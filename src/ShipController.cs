/*
 * Runs the battle scene. Start builds a WarShip, with its cannons and HUD, for every ship of both
 * corps held by BattleController, then turns on firing and the clock and sets the state to Battle.
 * Update checks once per frame while that state holds, and ends the battle once one side has no
 * ship left alive or the remaining time reaches zero. Ships and cannons ask GetShips,
 * GetNearestEnemy and OnShipSunk during the fight. The HUD objects live under the UI root, so
 * DestroyAllBlood has to remove them separately.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The battle scene's fleets: puts a WarShip in the scene for every ship of both corps, starts the
/// fight, and ends it when one side is sunk or the clock runs out (a draw on time is a loss).
/// </summary>
public class ShipController : MonoBehaviour
{
    private static ShipController instance;
    public GameObject bulletParent;
    private List<WarShip> selfShips = new List<WarShip>();
    private List<WarShip> enemyShips = new List<WarShip>();
    private bool started;

    public static ShipController Instance
    {
        get
        {
            // If no controller exists yet, a new GameObject is created for it; AddComponent runs
            // Awake, which sets instance as well.
            if (instance == null)
            {
                GameObject go = new GameObject("ShipController");
                instance = go.AddComponent<ShipController>();
            }
            return instance;
        }
    }

    private BattleController battleController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController; }
    }

    void Awake()
    {
        instance = this;
        bulletParent = new GameObject("Bullets");
        // The bullets container is made a child of the controller, so it is destroyed along with
        // it.
        bulletParent.transform.parent = transform;
        // The hit number's prefab plays a clip of a second for each kind of number: HUDNumText shows it while it plays.
        GameObject num = ResManager.LoadExist(Config.ComponentItemPath + Config.UINum) as GameObject;
        if (num != null && num.GetComponent<Animation>() == null)
        {
            Animation anim = num.AddComponent<Animation>();
            foreach (string clip in new[] { "AddBlood", "BloodNum", "BloodBigNum", "SpellNum" })
                anim.AddClip(new AnimationClip { name = clip, length = 1f }, clip);
        }
    }

    void OnDestroy()
    {
        // The field is cleared only when it holds this object, so destroying an older controller
        // does not null out a newer one.
        if (instance == this)
            instance = null;
    }

    void Start()
    {
        BattleController bc = battleController;
        Spawn(bc.selfFightCorps, FightCamp.Self, selfShips);
        Spawn(bc.enemyFightCorps, FightCamp.Enemy, enemyShips);
        // Both fleets are spawned before firing is enabled and the state becomes Battle, so Update
        // never checks a half-built list.
        bc.isCanFire = true;
        bc.remainingTime.Stop = false;
        BattleController.gameState = FightStatus.Battle;
        started = true;
    }

    private void Spawn(FightCorps corps, FightCamp camp, List<WarShip> list)
    {
        list.Clear();
        // The commander is found by reference comparison with each ship's data.
        AbsWarship commader = corps.CommaderShip();
        foreach (AbsWarship data in corps.GetShipList())
        {
            if (data == null)
                continue;
            GameObject go = new GameObject("Ship_" + data.id);
            go.transform.parent = transform;
            // Ships sit in rows of three, 40 units apart. For example, posInTeam 4 gives column 4
            // % 3 = 1 (x = 40) and row 4 / 3 = 1 with integer division, so z is -40 for our side
            // and 440 for the enemy.
            float z = camp == FightCamp.Self ? -(data.posInTeam / 3) * 40f : 400f + (data.posInTeam / 3) * 40f;
            go.transform.position = new Vector3((data.posInTeam % 3) * 40f, 0, z);
            WarShip ship = go.AddComponent<WarShip>();
            ship.shipData = data;
            ship.team = camp;
            ship.isCommaderShip = data == commader;
            // Each ship gets at least one cannon, even when it has no warship info or its turret
            // count is zero.
            int gunCount = data.GetWarshipInfo() != null ? Mathf.Max(1, data.GetWarshipInfo().mainTurretNum) : 1;
            ship.cannons = new Cannon[gunCount];
            for (int i = 0; i < gunCount; i++)
            {
                GameObject gun = new GameObject("Cannon" + i);
                gun.transform.parent = go.transform;
                // The cannons sit 5 units up and 5 units apart along the ship's z axis.
                gun.transform.localPosition = new Vector3(0, 5, i * 5f);
                Cannon cannon = gun.AddComponent<Cannon>();
                cannon.cannonType = ArtilleryType.Main;
                cannon.belongTo = ship;
                ship.cannons[i] = cannon;
            }
            ship.bloodText = Hud<WarShip.HealthText>(ship, "Blood");
            ship.bloodNumText = Hud<HUDNumText>(ship, "BloodNum");
            data.warShip = ship;
            // This is called only after the cannons array is filled.
            ship.ReSetCannonTime();
            list.Add(ship);
        }
    }

    /// <summary>
    /// What the ship's prefab held: a part of the HUD that follows the ship, seen by the battle camera.
    /// </summary>
    private T Hud<T>(WarShip ship, string name) where T : Component
    {
        GameObject root = PanelManager.GetInstance().baseWindow;
        // The HUD object is a child of the UI root, not of the ship, so destroying the ship does
        // not remove it.
        GameObject go = NGUITools.AddChild(root);
        go.name = name + "_" + ship.shipData.id;
        UIFollowTarget follow = go.AddComponent<UIFollowTarget>();
        follow.target = ship.transform;
        follow.gameCamera = CameraControl.Instance.cam;
        // The UI camera is the first camera found under the root.
        follow.uiCamera = root.GetComponentInChildren<Camera>();
        return go.AddComponent<T>();
    }

    public List<WarShip> GetShips(FightCamp camp)
    {
        return camp == FightCamp.Self ? selfShips : enemyShips;
    }

    public WarShip GetNearestEnemy(WarShip ship)
    {
        WarShip nearest = null;
        float best = float.MaxValue;
        // Only ships of the other camp are searched. The result is null when none of them is
        // alive.
        foreach (WarShip s in GetShips(ship.team == FightCamp.Self ? FightCamp.Enemy : FightCamp.Self))
        {
            if (s == null || !s.isAlive)
                continue;
            float d = Vector3.Distance(ship.transform.position, s.transform.position);
            if (d < best)
            {
                best = d;
                nearest = s;
            }
        }
        return nearest;
    }

    public void OnShipSunk(WarShip ship, WarShip by)
    {
        Debug.Log("Sunk: " + ship.shipData.shipName);
    }

    public void ChangeGameState(FightStatus state)
    {
        BattleController.gameState = state;
    }

    /// <summary>
    /// The ships' floating health and damage numbers go with the battle.
    /// </summary>
    public void DestroyAllBlood()
    {
        // FindAll uses Unity's null check, so ship objects that have already been destroyed are
        // skipped.
        foreach (WarShip s in selfShips.FindAll(x => x != null))
            DestroyBlood(s);
        foreach (WarShip s in enemyShips.FindAll(x => x != null))
            DestroyBlood(s);
    }

    private void DestroyBlood(WarShip s)
    {
        if (s.bloodText != null) Destroy(s.bloodText.gameObject);
        if (s.bloodNumText != null) Destroy(s.bloodNumText.gameObject);
        s.bloodText = null;
        s.bloodNumText = null;
    }

    void Update()
    {
        if (!started || BattleController.gameState != FightStatus.Battle)
            return;
        BattleController bc = battleController;
        // A destroyed WarShip compares equal to null in Unity, so it counts as dead here.
        bool selfAlive = selfShips.Exists(s => s != null && s.isAlive);
        bool enemyAlive = enemyShips.Exists(s => s != null && s.isAlive);
        // The fight continues only while both sides have a live ship and time is left.
        if (selfAlive && enemyAlive && bc.remainingTime.currentTime > 0)
            return;
        // Win needs our side alive and the enemy gone. Running out of time with both sides alive,
        // or both sides sunk, both give IsWin false.
        bc.IsWin = selfAlive && !enemyAlive;
        bc.isCanFire = false;
        // started is cleared before EndBattle, so the end is processed only once.
        started = false;
        bc.EndBattle();
    }
}
