/*
 * Keeps every created object in one list and the hidden, reusable ones on a stack. Spawn pops a
 * free object or creates one. Destroy deactivates an object and pushes it back instead of
 * destroying it. Clear is the only call that really destroys objects, and it empties both
 * collections.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reuses objects of one prefab: Destroy hides an object for the next Spawn. Without a prefab the
/// pool makes plain shells.
/// </summary>
public class GameObjectPool
{
    private GameObject prefab;
    private Transform parent;
    private bool setActiveRecursively;
    private Stack<GameObject> free = new Stack<GameObject>();
    private List<GameObject> all = new List<GameObject>();

    public GameObjectPool(GameObject prefab, int initialCount, Transform parent, bool setActiveRecursively)
    {
        this.prefab = prefab;
        this.parent = parent;
        this.setActiveRecursively = setActiveRecursively;
        for (int i = 0; i < initialCount; i++)
        {
            GameObject go = Create();
            go.SetActive(false);
            free.Push(go);
        }
    }

    private GameObject Create()
    {
        GameObject go;
        if (prefab != null)
        {
            go = (GameObject)Object.Instantiate(prefab);
        }
        else
        {
            go = new GameObject("Shell");
            go.AddComponent<Shell>();
        }
        if (parent != null)
            go.transform.parent = parent;
        all.Add(go);
        return go;
    }

    public GameObject Spawn(Vector3 position, Quaternion rotation)
    {
        GameObject go = null;
        // Skips stack entries that Unity has destroyed in the meantime, which compare equal to
        // null, so a destroyed object is never handed out.
        while (free.Count > 0 && go == null)
            go = free.Pop();
        if (go == null)
            go = Create();
        go.transform.position = position;
        go.transform.rotation = rotation;
        go.SetActive(true);
        return go;
    }

    public void Destroy(GameObject go)
    {
        // Ignores null and objects that are already free, so a double Destroy cannot push one
        // object twice and hand it to two callers.
        if (go == null || free.Contains(go))
            return;
        go.SetActive(false);
        free.Push(go);
    }

    public void Clear()
    {
        foreach (GameObject go in all)
        {
            if (go != null)
                Object.Destroy(go);
        }
        all.Clear();
        free.Clear();
    }
}
