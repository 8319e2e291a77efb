using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The device reminders (Data/notification): a daily one at hour:minute, or (once) one sent delay
/// seconds after the game goes to the background.
/// </summary>
public class NotificationPool : IDatabase
{
    public class NotificationInfo
    {
        public int id;
        public string title = string.Empty;
        public string content = string.Empty;
        public int hour;
        public int minute;
        public bool once;
        public int delay;
    }

    private static List<NotificationInfo> notificationList = new List<NotificationInfo>();

    public override IEnumerator Read()
    {
        notificationList.Clear();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(new NotificationInfo(), "Data/notification"));
        foreach (object obj in XmlHelper.GetInstance().alList)
        {
            notificationList.Add((NotificationInfo)obj);
        }
    }

    public override IEnumerator ReRead()
    {
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    public static List<NotificationInfo> GetNotificationList()
    {
        return notificationList;
    }
}
