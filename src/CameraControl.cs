/*
 * Drives the battle camera: a single instance, created on first use if none exists, that rests at
 * a fixed framing and jumps to set views during skills. Each skill view method returns a coroutine
 * for the caller to run. That coroutine holds on the caster for half a second per shot, then half
 * a second on the first target. isRotAndMove is up while a jump waits, and isSpellCamera stays up
 * from the first skill view until ClearSpellCamera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The battle camera. It follows the fight from behind the player's fleet; during a skill shown in
/// spell view it frames the caster, then its targets, and goes back after.
/// </summary>
public class CameraControl : MonoBehaviour
{
    private static CameraControl instance;
    public Camera cam;
    public bool isRotAndMove;
    public bool isSpellCamera;
    /// <summary>
    /// Resting framing, pitched down 30 degrees; set in Awake and restored by MoveFitCameraPos.
    /// </summary>
    private Vector3 fitPos = new Vector3(40, 120, -160);
    private Vector3 fitRot = new Vector3(30, 0, 0);

    public static CameraControl Instance
    {
        get
        {
            if (instance == null)
            {
                // AddComponent runs Awake at once, which stores the instance and adds the missing
                // Camera.
                GameObject go = new GameObject("BattleCamera");
                instance = go.AddComponent<CameraControl>();
            }
            return instance;
        }
    }

    void Awake()
    {
        // A later Awake takes over the instance; OnDestroy clears it only if it is still this one.
        instance = this;
        cam = GetComponent<Camera>();
        if (cam == null)
            cam = gameObject.AddComponent<Camera>();
        transform.position = fitPos;
        transform.eulerAngles = fitRot;
    }

    void OnDestroy()
    {
        if (instance == this)
            instance = null;
    }

    public IEnumerator MoveAndLookPos(Vector3 pos, Vector3 lookDir, float delay, float speed, bool isRot)
    {
        isRotAndMove = true;
        // No interpolation: after the delay the camera jumps in one step.
        yield return new WaitForSeconds(delay);
        transform.position = pos;
        // A zero direction keeps the current rotation.
        if (isRot && lookDir != Vector3.zero)
            transform.forward = lookDir;
        isRotAndMove = false;
    }

    public IEnumerator MoveFitCameraPos(float time)
    {
        yield return StartCoroutine(MoveAndLookPos(fitPos, Quaternion.Euler(fitRot) * Vector3.forward, 0, 1, true));
        yield return new WaitForSeconds(time);
    }

    public void ClearSpellCamera()
    {
        isSpellCamera = false;
        isRotAndMove = false;
    }

    /// <summary>
    /// The moment a skill's shells land: the view leaves the caster for the targets.
    /// </summary>
    public void ShowSpellBeHit()
    {
        isRotAndMove = false;
    }

    private IEnumerator LookShip(WarShip ship, float wait)
    {
        isSpellCamera = true;
        if (ship != null)
            yield return StartCoroutine(MoveAndLookPos(ship.transform.position + new Vector3(20, ship.externts.y * 4, -ship.externts.z), ship.transform.forward, 0, 1, true));
        yield return new WaitForSeconds(wait);
    }

    private IEnumerator LookTargets(WarShip ship, List<AbsWarship> targets, int shots)
    {
        // At 0.5 s per shot, three shots hold the caster for 1.5 s before the target view.
        yield return StartCoroutine(LookShip(ship, 0.5f * shots));
        if (targets != null && targets.Count > 0 && targets[0] != null && targets[0].warShip != null)
            yield return StartCoroutine(LookShip(targets[0].warShip, 0.5f));
    }

    public IEnumerator OneCannonOneShot(WarShip ship, List<AbsWarship> targets)
    {
        // Not an iterator itself: it hands back LookTargets, which only runs when started as a
        // coroutine on this camera.
        return LookTargets(ship, targets, 1);
    }

    public IEnumerator OneCannonOneShot2(WarShip ship, List<AbsWarship> targets)
    {
        return LookTargets(ship, targets, 1);
    }

    public IEnumerator OneCannonTwoShot2(WarShip ship, List<AbsWarship> targets)
    {
        return LookTargets(ship, targets, 2);
    }

    public IEnumerator OneCannonThreeShot2(WarShip ship, List<AbsWarship> targets)
    {
        return LookTargets(ship, targets, 3);
    }

    public IEnumerator HorizontalAttack2(WarShip ship, List<AbsWarship> targets, List<Cannon> cannons, int index)
    {
        return LookTargets(ship, targets, 1);
    }

    public IEnumerator VerticalAttack2(WarShip ship, List<AbsWarship> targets, List<Cannon> cannons, int index)
    {
        return LookTargets(ship, targets, 1);
    }

    public IEnumerator AttackAllEnemy2(WarShip ship, List<AbsWarship> targets, List<Cannon> cannons, int index)
    {
        return LookTargets(ship, targets, 1);
    }
}
