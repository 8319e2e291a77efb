using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reuses the item objects of a list under one parent: Refresh shows as many items as there are
/// values, hands each its value through the named method and hides the rest.
/// </summary>
public class UIItemListPool
{
    private GameObject prefab;
    private GameObject parent;
    private List<GameObject> itemList = new List<GameObject>();

    /// <summary>
    /// itemName is an item prefab under Config.ComponentItemPath; count items are made at once.
    /// </summary>
    public void Init(string itemName, int count, GameObject parentObj)
    {
        foreach (GameObject item in itemList)
        {
            if (item != null)
            {
                Object.Destroy(item);
            }
        }
        itemList.Clear();
        parent = parentObj;
        prefab = ResManager.LoadExist(Config.ComponentItemPath + itemName) as GameObject;
        if (prefab == null)
        {
            Debug.LogError("UIItemListPool: no item " + itemName);
        }
        for (int i = 0; i < count; i++)
        {
            AddItem().SetActive(false);
        }
    }

    public List<GameObject> GetItemList()
    {
        return itemList;
    }

    /// <summary>
    /// Shows the first count items (making more if needed), hides the rest and returns those shown.
    /// </summary>
    public List<GameObject> Refresh(int count)
    {
        while (itemList.Count < count && prefab != null)
        {
            AddItem();
        }
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].SetActive(i < count);
        }
        Reposition();
        return itemList.GetRange(0, Mathf.Min(count, itemList.Count));
    }

    /// <summary>
    /// Item i gets list[i] through method; a non-empty afterMethod is then called on each shown item.
    /// </summary>
    public List<GameObject> Refresh(IList list, string method = "SetItemValue", string afterMethod = "")
    {
        int count = list == null ? 0 : list.Count;
        List<GameObject> shown = Refresh(count);
        for (int i = 0; i < shown.Count; i++)
        {
            SetValue(shown[i], list[i], method, afterMethod);
        }
        Reposition();
        return shown;
    }

    /// <summary>
    /// As Refresh, one item a frame, for long lists.
    /// </summary>
    public IEnumerator RefreshAsyn(IList list, string method = "SetItemValue", string afterMethod = "")
    {
        int count = list == null ? 0 : list.Count;
        for (int i = count; i < itemList.Count; i++)
        {
            itemList[i].SetActive(false);
        }
        for (int i = 0; i < count; i++)
        {
            if (i >= itemList.Count)
            {
                if (prefab == null)
                {
                    break;
                }
                AddItem();
            }
            itemList[i].SetActive(true);
            SetValue(itemList[i], list[i], method, afterMethod);
            Reposition();
            yield return null;
        }
    }

    private void SetValue(GameObject item, object value, string method, string afterMethod)
    {
        item.SendMessage(string.IsNullOrEmpty(method) ? "SetItemValue" : method, value, SendMessageOptions.DontRequireReceiver);
        if (!string.IsNullOrEmpty(afterMethod))
        {
            item.SendMessage(afterMethod, SendMessageOptions.DontRequireReceiver);
        }
    }

    private GameObject AddItem()
    {
        GameObject item = NGUITools.AddChild(parent, prefab);
        itemList.Add(item);
        return item;
    }

    private void Reposition()
    {
        if (parent == null)
        {
            return;
        }
        UIGrid grid = parent.GetComponent<UIGrid>();
        if (grid != null)
        {
            grid.Reposition();
        }
        UITable table = parent.GetComponent<UITable>();
        if (table != null)
        {
            table.Reposition();
        }
    }
}
