using UnityEngine;

/// <summary>
/// Login data holder; both fields start empty and the platform defaults to MilaNor.
/// </summary>
public class MilaNorAccount {

	public string accountName = string.Empty;
	public string password = string.Empty;
	public MilaNorPlatformID platformID = MilaNorPlatformID.MilaNor;
}
