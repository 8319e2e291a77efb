/*
 * Shows floating combat numbers (add, hit, big hit, spell hit, miss) as pooled child objects of
 * this object. Add either folds a new value into a recent matching entry or gets one from Create,
 * then sets its font prefix, plays a type-specific animation and places it. Update passes each
 * entry whose animation has stopped to Delete, which hides it and moves it to mUnused for reuse.
 * An entry sits in at most one of mList and mUnused.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object=UnityEngine.Object;

//this script manage 3 numtext : add numtext, hit numtext , miss numtext
public class HUDNumText : MonoBehaviour
{
    public enum NumType
    {
        Add, Hit, BigHit, SpellHit, Miss,
    }
    public string AddFont;
    public string HitFont;
    public string BigHitFont;
    public string SpellHitFont;
	
	/// <summary>
	/// Counts created number objects; each new label's object is named with it.
	/// </summary>
	int counter = 0;
	
    public AnimationCurve offsetCurve = new AnimationCurve(new Keyframe(0f,0f), new Keyframe(3f,40f));
    public AnimationCurve alphaCurve = new AnimationCurve(new Keyframe(1f, 1f),new Keyframe(3f, 0f));
    public AnimationCurve scaleCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.25f, 1f));
        
    protected class EntryNum
    {
        public float time ;
        public float stay;
        public float offset=0f;
        public float val;
        public UINum label;
        public GameObject obj;
        public float startOffSetX;
        public float startOffSetY;
        public NumType numType;

        /// <summary>
        /// Creation time plus stay duration; mList is kept sorted on this, earliest first.
        /// </summary>
        public float movementStart { get { return time + stay; } }
    }

    List<EntryNum> mList = new List<EntryNum>();

    List<EntryNum> mUnused = new List<EntryNum>();

    
    static int Comparison (EntryNum a, EntryNum b)
    {
        if (a.movementStart < b.movementStart) return -1;
        if (a.movementStart > b.movementStart) return 1;
        return 0;
    }

    public bool isVisible
    {
        get
        {
            return mList.Count != 0;
        }
    }
	/// <summary>
	/// Only the last pooled entry is checked: if its type matches, it is reactivated with a fresh
	/// start time; otherwise a new object is built even if an older pooled entry matches. A reused
	/// entry keeps its old value and start offset until Add overwrites them.
	/// </summary>
	EntryNum Create (NumType numType) {

        if (mUnused.Count > 0)
		{
			EntryNum newEntry = mUnused[mUnused.Count - 1];
		    
            if (newEntry.numType == numType)
            {
                mUnused.RemoveAt(mUnused.Count - 1);
                newEntry.time = Time.realtimeSinceStartup;
                NGUITools.SetActive(newEntry.obj, true);
                if (newEntry.label != null)
                {
                    newEntry.label.enabled = true;
                }
                newEntry.offset = 0f;
                mList.Add(newEntry);
                return newEntry;
            }
        }
			
				
		EntryNum ent = new EntryNum();
		ent.time = Time.realtimeSinceStartup;
	
       // Miss entries use their own prefab and get no UINum label.
       if (numType == NumType.Miss)
		{
            GameObject go2 = ResManager.LoadExist(Config.ComponentItemPath + Config.UIMiss) as GameObject;
            GameObject missNum = NGUITools.AddChild(gameObject, go2);
            ent.obj = missNum;
        }
		else 
		{

            GameObject go = ResManager.LoadExist(Config.ComponentItemPath + Config.UINum) as GameObject;
            GameObject uiNum = NGUITools.AddChild(gameObject, go);
            ent.obj = uiNum;
            ent.label = uiNum.GetComponent<UINum>();
			ent.label.name = counter.ToString();	
          
        }
	
		mList.Add(ent);
		counter++;
		return ent;
	}

    void Delete(EntryNum ent)
    {
        mList.Remove(ent);
        mUnused.Add(ent);
        NGUITools.SetActive(ent.obj, false);
    }

	/// <summary>
	/// Only float and int values count as numbers; anything else leaves num false and val 0. A zero
	/// pos keeps the entry's stored start offset.
	/// </summary>
	public void Add (object obj, NumType numType, float stayDuration, Vector3 pos, bool isAdd=false, bool isHit=false)
	{
		if (enabled == false)
			return;
		float time = Time.realtimeSinceStartup;
		bool num = false;
		float val = 0f;
		
		if (obj is float) { num = true; val = (float)obj;}
		else if (obj is int) { num = true; val = (int)obj;}
			
		
		// A zero number is dropped. A number that matches a same-type entry under one second old
		// with the same sign is added into it instead of being shown anew. Example: a Hit of -30
		// shown 0.4 s ago plus a new Hit of -20 gives one label reading -50, while +20 would not
		// merge.
		if (num && !isAdd)
		{
			
			if (val == 0f) return;
			for (int i = mList.Count; i > 0; )
			{
				EntryNum ent = mList[--i];
				if (ent.time + 1f < time) continue;
				if (ent.val == 0f || ent.numType != numType) continue;
                
				if (ent.val < 0f && val < 0f)
				{
					
					ent.val += val;
					ent.label.num = (int)ent.val;
			        return;
				}
				else if (ent.val > 0f && val > 0f)
				{
					
					ent.val += val;
					ent.label.num = (int)ent.val;

					return;
				}
			
			}
			
		}
		EntryNum entry = Create(numType);
		entry.stay = stayDuration;
        Animation anim = entry.obj.GetComponent<Animation>();
		if (num)
		{
            entry.label.isHit = isHit;
		}
		entry.numType = numType;
        switch (numType)
        {
            case NumType.Add:
                {
                    entry.label.Prefix = AddFont;
                    if (anim)
                    {
                        anim.Play("AddBlood");
                    }
                    break;
                }
            case NumType.Hit:
                {
                    entry.label.Prefix = HitFont;
                    if (anim)
                    {
                        anim.Play("BloodNum");
                    }
                    break;
                }
            case NumType.BigHit:
                {
                    entry.label.Prefix = BigHitFont;
                    if (anim)
                    {
                        anim.Play("BloodBigNum");
                    }
                    break;
                }
            case NumType.SpellHit:
                {
                    entry.label.Prefix = SpellHitFont;
                    if (anim)
                    {
                        anim.Play("SpellNum");
                    }
                    break;
                }
            case NumType.Miss:
                {
                    if (anim)
                    {
                        anim.Play("BloodBigNum");
                    }
                    break;
                }
        }
		entry.val = val;
		// A nonzero pos is a viewport point, mapped to world space through the UIFollowTarget
		// camera, snapped to whole local units with z zeroed, and stored as the start offset.
		if (!pos.Equals(Vector3.zero))
		{
            entry.obj.transform.position = GetComponent<UIFollowTarget>().uiCamera.ViewportToWorldPoint(pos);
            pos = entry.obj.transform.localPosition;
            pos.x = Mathf.FloorToInt(pos.x);
            pos.y =  Mathf.FloorToInt(pos.y);
            pos.z = 0;
            entry.obj.transform.localPosition = pos;
            entry.startOffSetX = entry.obj.transform.localPosition.x;
            entry.startOffSetY = entry.obj.transform.localPosition.y;
		}
        
		entry.obj.transform.localPosition = new Vector3(entry.startOffSetX, entry.startOffSetY, 0f);
		if (num)
		{
			entry.label.num = (int)entry.val;
		}
        
		mList.Sort(Comparison);
	}
	/// <summary>
	/// Labels are disabled; entries without one (misses) are dropped from mList and not returned to
	/// mUnused. The backward loop keeps RemoveAt from skipping entries.
	/// </summary>
	void OnDisable()
	{
		for (int i = mList.Count; i > 0; )
		{
			EntryNum ent = mList[--i];
		    if (ent.label != null)
		    {
                ent.label.enabled = false;
		    }
            else
            {
                mList.RemoveAt(i);
            }
		}


	}
	/// <summary>
	/// Still-playing entries stay active and the rest go back to the pool; walking backwards keeps
	/// indices valid as Delete removes from mList.
	/// </summary>
	void Update()
	{
        float time = RealTime.time;
		float halfSecond = 0.5f;
		
		for (int i = mList.Count; i > 0; ) {
            EntryNum ent = mList[--i];
			
			if (ent.obj.animation.isPlaying)
			{
                NGUITools.SetActive(ent.obj, true);
			}
			else
				Delete(ent);
			
			
		}
	}
}
