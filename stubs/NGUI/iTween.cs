// Stand-in for iTween: each call lands on its end state at once, then sends its "oncomplete" message.
using System;
using System.Collections;
using UnityEngine;

public static class iTween
{
    public enum EaseType
    {
        easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic,
        easeInQuart, easeOutQuart, easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint,
        easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo,
        easeInCirc, easeOutCirc, easeInOutCirc, linear, spring, easeInBounce, easeOutBounce,
        easeInOutBounce, easeInBack, easeOutBack, easeInOutBack, easeInElastic, easeOutElastic,
        easeInOutElastic, punch
    }

    public enum LoopType { none, loop, pingPong }

    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable(args.Length / 2);
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    // Moves to "position", the end of "path", or the "x"/"y"/"z" given; "islocal" for local space.
    public static void MoveTo(GameObject target, Hashtable args)
    {
        Transform t = target.transform;
        bool local = Get(args, "islocal") is bool b && b;
        Vector3 pos = local ? t.localPosition : t.position;
        Vector3 prev = pos;
        object path = Get(args, "path");
        object position = Get(args, "position");
        if (path is Vector3[] vs && vs.Length > 0)
        {
            pos = vs[vs.Length - 1];
            if (vs.Length > 1) prev = vs[vs.Length - 2];
        }
        else if (path is Transform[] ts && ts.Length > 0)
        {
            pos = ts[ts.Length - 1].position;
            if (ts.Length > 1) prev = ts[ts.Length - 2].position;
        }
        else if (position is Vector3 v) pos = v;
        else if (position is Transform pt) pos = pt.position;
        else pos = Axes(args, pos);
        if (local) t.localPosition = pos;
        else t.position = pos;
        // Facing along the path, the object ends looking along its last stretch.
        if (Get(args, "orienttopath") is bool o && o && pos != prev)
        {
            Quaternion q = Quaternion.LookRotation(pos - prev);
            if (local) t.localRotation = q;
            else t.rotation = q;
        }
        LookAt(t, Get(args, "looktarget"));
        Complete(target, args);
    }

    public static void LookTo(GameObject target, Hashtable args)
    {
        LookAt(target.transform, Get(args, "looktarget"));
        Complete(target, args);
    }

    // Turns by "amount" or "x"/"y"/"z", counted in whole turns.
    public static void RotateBy(GameObject target, Hashtable args)
    {
        Vector3 turns = Get(args, "amount") is Vector3 a ? a : Axes(args, Vector3.zero);
        Transform t = target.transform;
        t.localEulerAngles = t.localEulerAngles + turns * 360f;
        Complete(target, args);
    }

    // A shake ends where it began.
    public static void ShakeLocalPosition(GameObject target, Vector3 amount, float time)
    {
    }

    // Nothing is ever left running, so there is nothing to stop.
    public static void Stop()
    {
    }

    static void LookAt(Transform t, object look)
    {
        if (look is Transform lt) t.LookAt(lt.position);
        else if (look is Vector3 lv) t.LookAt(lv);
    }

    static Vector3 Axes(Hashtable args, Vector3 v)
    {
        object x = Get(args, "x"), y = Get(args, "y"), z = Get(args, "z");
        if (x != null) v.x = Convert.ToSingle(x);
        if (y != null) v.y = Convert.ToSingle(y);
        if (z != null) v.z = Convert.ToSingle(z);
        return v;
    }

    static void Complete(GameObject target, Hashtable args)
    {
        string method = Get(args, "oncomplete") as string;
        if (string.IsNullOrEmpty(method)) return;
        GameObject receiver = Get(args, "oncompletetarget") as GameObject ?? target;
        receiver.SendMessage(method, Get(args, "oncompleteparams"), SendMessageOptions.DontRequireReceiver);
    }

    // Keys are read without regard to case ("easeType" and "easetype" are one key).
    static object Get(Hashtable args, string key)
    {
        foreach (DictionaryEntry e in args)
            if (string.Equals(e.Key as string, key, StringComparison.OrdinalIgnoreCase)) return e.Value;
        return null;
    }
}
