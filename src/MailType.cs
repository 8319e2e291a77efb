/// <summary>
/// Byte-backed mail kinds numbered 0 to 2, so PLAIN_TEXT = 0 is the default.
/// </summary>
public enum MailType : byte
{
    PLAIN_TEXT = 0,
    REWARD = 1,
    MILITARY_RANK=2
}
