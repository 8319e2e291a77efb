/*
 * Loads a named effect prefab, sets its position and rotation, and parents it either to the
 * followed ship or to a shared Effects root that Init creates. Every played effect is recorded
 * until Remove drops it or Clear destroys it. Clear also destroys the root, so Init must run again
 * before effects are grouped under it. A missing prefab yields an empty object of that name.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the battle's effects (objects named after the effect, under the ship they follow) and
/// removes those still alive when the battle ends.
/// </summary>
public class EffectController
{
    public static EffectController instance = new EffectController();

    private GameObject effectParent;
    private List<SelfDisappear> effects = new List<SelfDisappear>();

    public void Init()
    {
        Clear();
        effectParent = new GameObject("Effects");
    }

    public SelfDisappear Play(string name, Quaternion rotation, Vector3 position, GameObject follow, bool isWorld)
    {
        GameObject prefab = Resources.Load("Prefabs/ParticleEffect/" + name) as GameObject;
        GameObject go = prefab != null ? (GameObject)Object.Instantiate(prefab) : new GameObject(name);
        go.name = name;
        // isWorld keeps the effect under the root even when a ship is given; with no root, the
        // effect stays at the scene top level.
        Transform parent = follow != null && !isWorld ? follow.transform : (effectParent != null ? effectParent.transform : null);
        if (parent != null)
            go.transform.parent = parent;
        go.transform.position = position;
        go.transform.rotation = rotation;
        SelfDisappear effect = go.GetComponent<SelfDisappear>();
        if (effect == null)
            effect = go.AddComponent<SelfDisappear>();
        effects.Add(effect);
        return effect;
    }

    public void Remove(SelfDisappear effect)
    {
        effects.Remove(effect);
    }

    public void Clear()
    {
        foreach (SelfDisappear effect in effects.ToArray())
        {
            if (effect != null && effect.gameObject != null)
                Object.Destroy(effect.gameObject);
        }
        effects.Clear();
        if (effectParent != null)
            Object.Destroy(effectParent);
        effectParent = null;
    }
}
