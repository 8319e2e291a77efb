// Stand-in for the UniCloud tracking SDK: a registration is logged, nothing is sent.
using UnityEngine;

public static class UniCloud
{
    public static void trackRegistration(string accountId, string accountName, int gender, int age)
    {
        Debug.Log("UniCloud: registration of " + accountId + " tracked");
    }
}
