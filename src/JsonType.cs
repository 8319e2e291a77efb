/// <summary>
/// JSON value kinds with implicit values 0 to 7, so None = 0 when unset.
/// </summary>
public enum JsonType
{
    None,
    Object,
    Array,
    String,
    Int,
    Long,
    Double,
    Boolean
}
