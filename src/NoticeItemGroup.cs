/*
 * Builds one toggle row under grid for each reminder in NotificationPool, keeping the toggles in
 * that list's order. Init must run before Refresh, which sets each toggle from its saved on/off
 * state by index. Changing a toggle saves the new state and rebuilds the registered reminders at
 * once.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The reminder switches of the options: one toggle a row of NotificationPool.
/// </summary>
public class NoticeItemGroup : MonoBehaviour
{
    public UIGrid grid;

    private List<UIToggle> toggles = new List<UIToggle>();

    public void Init()
    {
        // Old rows and toggles are cleared first, so calling Init again does not double the list.
        BasePanel.DelAllItem(grid);
        toggles.Clear();
        foreach (NotificationPool.NotificationInfo info in NotificationPool.GetNotificationList())
        {
            GameObject item = NGUITools.AddChild(grid.gameObject);
            item.name = "Notice" + info.id;
            GameObject labelObj = NGUITools.AddChild(item);
            labelObj.name = "label";
            UILabel label = labelObj.AddComponent<UILabel>();
            label.text = info.title;
            UIToggle toggle = item.AddComponent<UIToggle>();
            // Each delegate captures this row's id and toggle, so it saves the switch of its own
            // reminder.
            int id = info.id;
            toggle.onChange.Add(new EventDelegate(delegate
            {
                NotificationManager.SetOn(id, toggle.value);
                NotificationManager.GetInstance().RegisterNotification();
            }));
            toggles.Add(toggle);
        }
        grid.Reposition();
    }

    public void Refresh()
    {
        List<NotificationPool.NotificationInfo> list = NotificationPool.GetNotificationList();
        // Rows and reminders are paired by position, up to the shorter of the two lists.
        for (int i = 0; i < toggles.Count && i < list.Count; i++)
        {
            toggles[i].value = NotificationManager.IsOn(list[i].id);
        }
    }
}
