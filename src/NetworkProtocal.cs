/// <summary>
/// Test-button requests (TestBtn); no Action takes replies to them.
/// </summary>
public enum NetworkProtocal
{
    Client_AddShip = 9101,
    Client_SuitShip = 9103,
    Client_SetHead = 9105,
    Client_OfficerAvatar = 9107,
    Client_EnterCityBattle = 9109,
}
