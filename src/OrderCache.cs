using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Order numbers paid for but not yet delivered, kept per player on the device (PlayerPrefs
/// "OrderCache" + player id, joined by ';') so they can be claimed again.
/// </summary>
public class OrderCache
{
    private static OrderCache instance;

    public int playerId;
    public List<string> orderList = new List<string>();

    public static OrderCache GetInstance()
    {
        if (instance == null)
        {
            instance = new OrderCache();
        }
        return instance;
    }

    public void LoadOrderList(int id)
    {
        playerId = id;
        orderList.Clear();
        string saved = PlayerPrefs.GetString("OrderCache" + id, string.Empty);
        foreach (string order in saved.Split(';'))
        {
            if (!string.IsNullOrEmpty(order))
            {
                orderList.Add(order);
            }
        }
    }

    public void AddOrder(string order)
    {
        orderList.Add(order);
        PlayerPrefs.SetString("OrderCache" + playerId, string.Join(";", orderList.ToArray()));
    }
}
