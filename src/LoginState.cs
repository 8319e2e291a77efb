/// <summary>
/// Login states numbered 1 and 2, so the default value 0 is unnamed.
/// </summary>
public enum LoginState
{
    Not_logged =1,
    Has_logged=2,
}
