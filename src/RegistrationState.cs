/// <summary>
/// Starts at 1, so the default 0 is neither state.
/// </summary>
public enum RegistrationState
{
    NoRegist=1,  //没有注册
    Registed=2,//已经注册
}
