/// <summary>
/// The link ConnectServer opens; the callers that pass a number pass 200, the gateway.
/// </summary>
public enum NetType
{
    GATEWAY_NET = 200,
}
