/// <summary>
/// Audio sub-item kind: Clip = 0, which is the default, or Item = 1.
/// </summary>
public enum AudioSubItemType
{
	Clip = 0,
	Item = 1
}
