/// <summary>
/// Clip categories starting at 1, so the default value 0 is unnamed.
/// </summary>
public enum AudioClipType
{
	normal = 1,
	fight = 2,
}
