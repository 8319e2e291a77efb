/// <summary>
/// Byte-backed store ids: NONE = 0, AppStore = 1, others at 11 to 13, and one at 101.
/// </summary>
public enum StoreType:byte
{
	NONE,
	GOOGLE_PLAY = 11,
	T_STORE = 12,
	N_STORE = 13,
	AppStore =1,
	TW_YHJD = 101
}
