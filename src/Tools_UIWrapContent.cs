/*
 * Builds a recycled scrolling list on top of UIWrapContent, where a fixed set of child items shows
 * the rows of any data list by sending each row to its item with SendMessage. Init must run first:
 * it builds count+3 hidden items from a prefab, starts the wrap and hooks RestItem. RefreshData
 * then supplies the list and message name, and RestItem refills an item whenever the wrap moves
 * it. ReSet restores the panel to the position and clip offset given to SetClipPanelPos.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Tools_UIWrapContent : UIWrapContent
{
    private int the_realIndex;
    List<GameObject> m_GameObjectList = new List<GameObject>();
    GameObject parentObj;
    GameObject itemPrb;
    IList m_list;
    string itemFinishCall;
    List<GameObject> itemList = new List<GameObject>();
    UIPanel m_Panel;
    int loopCount;

    Vector3 panelPos = new Vector3();
    Vector2 offset = new Vector2();
    /// <summary>
    /// RefreshData limits realIndex to -(n-1)..0, so its absolute value is the row number.
    /// </summary>
    public void RestItem(GameObject go, int wrapIndex, int realIndex)
    {
        the_realIndex = Mathf.Abs(realIndex);
        SetListValue(the_realIndex);
    }

    public void SetListValue(int index)
    {
        // Rows map onto children round-robin: with 8 children, row 10 goes to child 2.
        int goIndex = index % m_GameObjectList.Count;
        if (m_list == null)
            return;
        if (m_list[index] != null)
        {
            m_GameObjectList[goIndex].SendMessage(itemFinishCall, m_list[index]);
        }


    }

    public void Init(string itemPath, int count)
    {
        if (m_Panel == null)
        {
            m_Panel = NGUITools.FindInParents<UIPanel>(gameObject);
        }
        cullContent = false;
        loopCount = count;
        itemPrb = ResManager.LoadExist(Config.ComponentItemPath + itemPath) as GameObject;
        parentObj = gameObject;
        // Items start hidden; RefreshData shows as many as the list needs.
        for (int i = 0; i < count + 3; i++)
        {
            AddItem(i);
        }
        Start();
        if (GetComponent<UIGrid>())
        {
            GetComponent<UIGrid>().Reposition();
        }
        m_GameObjectList.Clear();
        for (int i = 0; i < transform.childCount; i++)
        {
            m_GameObjectList.Add(transform.GetChild(i).gameObject);
        }
        onInitializeItem = RestItem;

    }

    public void RefreshData(IList list, string messCall)
    {
        m_list = list;
        itemFinishCall = messCall;
        maxIndex = 0;
        // For a list of 5 rows this allows realIndex from -4 to 0.
        minIndex = (m_list.Count - 1) * -1;
        // With more rows than items, every item is shown; otherwise only the first list.Count
        // items are shown and the rest are hidden.
        if (itemList.Count < list.Count)
        {
            for (int i = 0; i < itemList.Count; i++)
            {
                itemList[i].SetActive(true);
            }
        }
        else
        {
            for (int i = 0; i < list.Count; i++)
            {
                itemList[i].SetActive(true);
            }

            for (int i = list.Count; i < itemList.Count; i++)
            {
                itemList[i].SetActive(false);
            }
        }

        // A list shorter than the child set restarts from row 0.
        if (m_list.Count < m_GameObjectList.Count)
        {
            the_realIndex = 0;
        }
        // Row i + the_realIndex goes to the child it wraps onto, as in SetListValue. Inactive
        // children and rows past the end are skipped.
        for (int i = 0; i < m_GameObjectList.Count; i++)
        {
            int tIndex = i + the_realIndex;
            if (tIndex < list.Count)
            {
                int goIndex = tIndex % m_GameObjectList.Count;
                if (m_GameObjectList[goIndex].activeInHierarchy)
                    m_GameObjectList[goIndex].SendMessage(itemFinishCall, m_list[tIndex]);
            }
        }

        if (GetComponent<UIGrid>())
        {
            GetComponent<UIGrid>().Reposition();
        }
    }

    void AddItem(int index)
    {
        GameObject item = NGUITools.AddChild(parentObj, itemPrb);
        item.name = itemPrb.name + index.ToString("D4");
        itemList.Add(item);
        NGUITools.SetActive(item, false);
    }

    public List<GameObject> GetItemList()
    {
        return itemList;
    }

    public void SetClipPanelPos(Vector3 vec,Vector2 tffset)
    {
        panelPos = vec;
        offset = tffset;
    }
    /// <summary>
    /// Restores what SetClipPanelPos stored and restarts at row 0; the overload takes the values
    /// directly and relies on the m_Panel found by Init.
    /// </summary>
    public void ReSet()
    {
        if (m_Panel != null)
        {
            m_Panel.transform.localPosition = panelPos;
            m_Panel.clipOffset = offset;
        }
        the_realIndex = 0;
    }

    public void ReSet(Vector3 vec,Vector2 Offset)
    {
        m_Panel.transform.localPosition = vec;
        m_Panel.clipOffset = Offset;
        the_realIndex = 0;
 
    }
}
