/*
 * Keeps one pool of projectile objects for each prefab name, keyed by the same name that each
 * spawned object is given, so Destroy can find the pool from the object alone. Init clears old
 * pools and pre-fills a pool of 20 for each artillery model and for its "_enemy" variant, by
 * spawning 20 objects and returning them. GetBullet and GetAircraft create a smaller pool on
 * demand for unknown names. Shells and aircraft share the one dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public class BulletController {
	
    private static BulletController _instance;
	
    public static BulletController Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new BulletController();
            }
            return _instance;
        }
    }
	
	private GameObject bulletParent;
	
	private Dictionary<string, GameObjectPool> bulletPoolTable = new Dictionary<string, GameObjectPool>();
	
	
	public void Init()
	{
		Clear();
		// Must be set before any spawn, since GetBullet and GetAircraft parent each object to it.
		bulletParent = ShipController.Instance.bulletParent;
		
		foreach(var item in ArtilleryPool.GetTable().Values)
		{
			// The key check skips models that appear more than once in the artillery table.
			if(!bulletPoolTable.ContainsKey(item.model))
			{
				GameObject boom = Resources.Load("Prefabs/Shell/" + item.model) as GameObject;
				
				GameObjectPool pool = new GameObjectPool(boom, 20, null, false);
				bulletPoolTable.Add(item.model, pool);
				List<Shell> booms = new List<Shell>();
				
				for(int i = 0; i < 20; i++)
				{
					Shell boom_ = GetBullet(item.model,Vector3.zero , Vector3.zero);
					booms.Add(boom_);
				}
				
				for (int i = 0; i < 20; i++)
				{
					Destroy(booms[i].gameObject);
				}
				
				booms.Clear();
			}
		}
		
		foreach(var item in ArtilleryPool.GetTable().Values)
		{
			if(!bulletPoolTable.ContainsKey(item.model + "_enemy"))
			{
				GameObject boom = Resources.Load("Prefabs/Shell/" + item.model + "_enemy") as GameObject;
				
				GameObjectPool pool = new GameObjectPool(boom, 20, null, false);
				bulletPoolTable.Add(item.model + "_enemy", pool);
				List<Shell> booms = new List<Shell>();
				
				for(int i = 0; i < 20; i++)
				{
					Shell boom_ = GetBullet(item.model + "_enemy",Vector3.zero , Vector3.zero);
					booms.Add(boom_);
				}
				
				for (int i = 0; i < 20; i++)
				{
					Destroy(booms[i].gameObject);
				}
				
				booms.Clear();
			}
		}
	}
	
	public void Clear()
	{
		foreach(var item in bulletPoolTable.Values)
		{
			item.Clear();
		}
		
		bulletPoolTable.Clear();
	}
	
	/// <summary>
	/// Unknown names get a pool of 10 loaded from "Prefabs/Shell/"; changing go.name later stops
	/// Destroy from finding the object's pool.
	/// </summary>
	public Shell GetBullet(string name ,Vector3 Pos , Vector3 speed){
		if(!bulletPoolTable.ContainsKey(name))
		{
			GameObject boom = Resources.Load("Prefabs/Shell/" + name) as GameObject;
			
			GameObjectPool pool = new GameObjectPool(boom, 10, null, false);
			bulletPoolTable.Add(name, pool);
		}

		GameObject go = bulletPoolTable[name].Spawn(Pos, Quaternion.identity);
		go.transform.parent = bulletParent.transform;
		go.name = name;
		Shell ret = go.GetComponent<Shell>();
		ret.SetShell(speed);
		return ret;
	}

	/// <summary>
	/// Loads from "Prefabs/Cannons/" with a pool of 5; an existing shell pool with the same name is
	/// reused instead.
	/// </summary>
	public Aircraft GetAircraft(string name ,Vector3 Pos , Vector3 dir)
	{
		if(!bulletPoolTable.ContainsKey(name))
		{
			GameObject boom = Resources.Load("Prefabs/Cannons/" + name) as GameObject;
			
			GameObjectPool pool = new GameObjectPool(boom, 5, null, false);
			bulletPoolTable.Add(name, pool);
		}
		
		GameObject go = bulletPoolTable[name].Spawn(Pos, Quaternion.identity);
		go.transform.parent = bulletParent.transform;
		go.name = name;
		Aircraft ret = go.GetComponent<Aircraft>();
		go.transform.forward = dir;
		return ret;
	}

	public void Destroy(GameObject gameObject)
	{
		// Objects whose name matches no pool are left untouched.
		if(bulletPoolTable.ContainsKey(gameObject.name))
		{
			bulletPoolTable[gameObject.name].Destroy(gameObject);
		}
	}
}
