/*
 * Drives the client's account flow end to end through its panels, as a person would: register, log
 * in, pick a server, create a commander, and the channel SDK sign-ins. Each test boots through
 * Servers, which starts a scripted game server, then a login server on port 18080 whose replies
 * carry the game server's port, and waits until the start panel reads 100%. The constructor moves
 * saved preferences to a temp folder and clears them. Dispose closes the connection, stops both
 * servers and resets static account and SDK state, since static values outlive one test instance.
 */
using System;
using System.IO;
using GameClientNet;
using Server;
using UnityEngine;
using Xunit;

public class AccountTests : IDisposable
{
    /// <summary>
    /// Kept so Dispose can put the engine's data path back after the constructor moves it.
    /// </summary>
    private readonly string prefsPath = Application.persistentDataPath;
    private LoginServer login;
    private GameServer game;

    public AccountTests()
    {
        // Saved accounts stay in this class's own folder: a saved name makes every boot sign in.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "acct-tests");
        PlayerPrefs.DeleteAll();
        // Zeroed so a test can tell whether a register or login reply set it; the empty-input test
        // expects it still 0.
        AccountControl.udid = 0;
    }

    public void Dispose()
    {
        // The client connection closes before either server stops.
        NetManager.GetInstance().CloseNet();
        NetMsg.RecvMsg();
        if (game != null) game.Stop();
        if (login != null) login.Stop();
        // These statics survive the test instance, so an SDK sign-in in one test would otherwise
        // carry into the next.
        AccountControl.Channel = ChannelType.App_Store;
        AccountControl.GetInstance().IsLoginSdk = false;
        EFunState.isLogin = false;
        EFunState.userid = EFunState.sign = EFunState.timestamp = string.Empty;
        PlayerPrefs.DeleteAll();
        Application.persistentDataPath = prefsPath;
    }

    // Login server on the settings' port, game server anywhere: the login reply names its port.
    private void Servers(string loginScript, string gameScript = "")
    {
        game = new GameServer(gameScript);
        game.Start();
        // Every script gets the same server-list reply with one server, logicid 3 named S3, so
        // every boot sees that server.
        login = new LoginServer(loginScript.Replace("PORT", game.Port.ToString()) +
            "\n/getServerList {\"list\":[{\"logicid\":3,\"logicname\":\"S3\",\"logicip\":\"127.0.0.1:1\",\"status2\":1}]}", 18080);
        login.Start();
        // Fails the test if the boot never reaches a visible start panel with its load label at
        // 100%.
        StartTests.Boot();
        Assert.True(StartTests.RunUntil(() => Panel<StartPanel>(Config.StartPanel) != null && Panel<StartPanel>(Config.StartPanel).loadLabel.text == "100%"));
    }

    private static T Panel<T>(string name) where T : BasePanel
    {
        // Gives null both for a panel that is cached but inactive and for one of another type, so
        // callers can treat null as "not shown".
        T panel = PanelManager.GetInstance().GetPanel(name) as T;
        return panel != null && panel.gameObject.activeInHierarchy ? panel : null;
    }

    private static T Open<T>(string name) where T : BasePanel
    {
        // Shows the panel, waits until it is active, then lets RunUntil spend a limit of 2 on a
        // condition that never holds, so the panel's start-up work has run before the test touches
        // it.
        PanelManager.GetInstance().ShowPanel(name);
        Assert.True(StartTests.RunUntil(() => Panel<T>(name) != null));
        StartTests.RunUntil(() => false, 2);
        return Panel<T>(name);
    }

    private static void Click(GameObject go)
    {
        // Sends OnClick as the UI camera does on a tap, so the object's own click handlers run.
        UICamera.Notify(go, "OnClick", null);
    }

    private static string Tip()
    {
        // The last FloatTip found is read; null when no tip is showing.
        FloatTip[] tips = UnityEngine.Object.FindObjectsOfType<FloatTip>();
        return tips.Length > 0 ? tips[tips.Length - 1].contentLabel.text : null;
    }

    [Fact]
    public void RegisterPickServerCreateCommanderEntersTheGame()
    {
        Servers("/regist 0,1002,127.0.0.1:PORT,tok\n/login 1,1002,127.0.0.1:PORT,tok\n/getLogicPlayer?account_id=1002 3",
            "41001 41002 b:0\n41003 41004 b:1 i:1002 t:Nemo b:1 b:1 i:0 i:0 i:0 i:60 i:60 i:0 i:0 b:1 b:1 i:500 i:0");
        // Register, pick S3, then create a commander; each step waits for the panel it leads to,
        // so a missing reply fails at its own step.
        RegisterPanel register = Open<RegisterPanel>(Config.RegisterPanel);
        register.username.value = "newcap";
        register.password.value = "pw1";
        // The password shows as *** until showPass is clicked, then in clear.
        Assert.Equal("***", register.password.label.text);
        Click(register.showPass.gameObject);
        Assert.Equal("pw1", register.password.label.text);
        Click(register.BtnRegister);
        Assert.True(StartTests.RunUntil(() => Panel<ServersPanel>(Config.ServersPanel) != null));
        // A successful register saves the name; the constructor clears it because a saved name
        // makes every boot sign in.
        Assert.Equal("newcap", PlayerPrefs.GetString("loginName"));
        Assert.Equal("Account registered", Tip());

        // The account's player is on S3 (the logic player interface): the item marks it.
        ServerItem server = null;
        // server is assigned inside the condition so the item found is kept for the click after
        // the wait.
        Assert.True(StartTests.RunUntil(() => (server = Panel<ServersPanel>(Config.ServersPanel).lastLoginServers.GetComponentInChildren<ServerItem>()) != null
            && server.roleObj.activeSelf));
        Click(server.gameObject);
        Assert.True(StartTests.RunUntil(() => Panel<StartPanel>(Config.StartPanel) != null));
        Click(Panel<StartPanel>(Config.StartPanel).BtnStart);

        CreatePlayerPanel create = null;
        Assert.True(StartTests.RunUntil(() => (create = Panel<CreatePlayerPanel>(nameof(CreatePlayerPanel))) != null));
        // The create panel fills in a name by itself; the test then sets its own.
        Assert.NotEqual(string.Empty, create.nickName.value);
        Click(create.Sprite_Alli.gameObject);
        Assert.Equal(new Color(0.3f, 0.3f, 0.3f, 255f), create.Sprite_Axis.color);
        create.nickName.value = "Nemo";
        Click(create.BtnStart);
        Assert.True(StartTests.RunUntil(() => PlayerPanel.instance != null && PlayerPanel.instance.gameObject.activeInHierarchy));
        Player player = GameManager.GetInstance().GetPlayer();
        // Id, name and diamonds must come from the game server's reply, and server 3 must be the
        // current one.
        Assert.Equal(1002u, player.id);
        Assert.Equal("Nemo", player.name);
        Assert.Equal(500, player.Diamond);
        Assert.Equal(3, AccountControl.GetInstance().currentServerId);
    }

    [Fact]
    public void AServerChosenInTheLoginPopupIsKeptForTheNextStartAndAnUnknownNameChangesNothing()
    {
        Servers(string.Empty);
        UIPopupList servers = Open<LoginPanel>(Config.LoginPanel).selectCommunity.GetComponent<UIPopupList>();
        // Choosing S3 stores its logicid 3; then a hand-set 5 must survive picking S9, a name the
        // server list does not have.
        servers.value = "S3";
        Assert.Equal(3, PlayerPrefs.GetInt("logicid"));
        PlayerPrefs.SetInt("logicid", 5);
        servers.value = "S9";
        Assert.Equal(5, PlayerPrefs.GetInt("logicid"));
    }

    [Fact]
    public void EmptyAccountOrPasswordShowsItsTipAndSendsNothing()
    {
        // Nothing but the server list is answered: a request sent would fail with tip 22.
        Servers(string.Empty);
        LoginPanel loginPanel = Open<LoginPanel>(Config.LoginPanel);
        loginPanel.loginName.value = string.Empty;
        Click(loginPanel.BtnLogin);
        // The account is checked first; the password tip appears only once an account name is
        // filled in.
        Assert.Equal("Please enter your account", Tip());
        loginPanel.loginName.value = "cap";
        loginPanel.loginPassword.value = string.Empty;
        Click(loginPanel.BtnLogin);
        // Sixty frames give any request time to come back and replace the tip; the local tip must
        // still be there.
        StartTests.RunUntil(() => false, 60);
        Assert.Equal("Please enter your password", Tip());

        RegisterPanel register = Open<RegisterPanel>(Config.RegisterPanel);
        // Only the password is set, to a space; the register tip asks for both fields.
        register.password.value = " ";
        Click(register.BtnRegister);
        StartTests.RunUntil(() => false, 60);
        Assert.Equal("Please enter an account and a password", Tip());
        // Still 0: no reply ever set an account id.
        Assert.Equal(0u, AccountControl.udid);
    }

    [Fact]
    public void WrongPasswordShowsItsTipAndKeepsNoAccount()
    {
        // The login server answers login with a failure; the panel stays up and no name is saved.
        Servers("/login 4");
        LoginPanel loginPanel = Open<LoginPanel>(Config.LoginPanel);
        loginPanel.loginName.value = "cap";
        loginPanel.loginPassword.value = "bad";
        // Same masking as the register panel's password field.
        Assert.Equal("***", loginPanel.loginPassword.label.text);
        Click(loginPanel.BtnLogin);
        Assert.True(StartTests.RunUntil(() => Tip() == "Wrong account or password"));
        Assert.NotNull(Panel<LoginPanel>(Config.LoginPanel));
        Assert.Equal(string.Empty, PlayerPrefs.GetString("loginName"));
    }

    [Fact]
    public void ServerListAndCreatePanelStretchTheirBackgroundOverTheScreen()
    {
        Servers(string.Empty);
        // The backgrounds must be two pixels larger than the screen in each dimension, e.g. 1282
        // by 722 at the default 1280 by 720.
        Vector2 screen = new Vector2(Screen.width + 2, Screen.height + 2);
        Assert.Equal(screen, Open<ServersPanel>(Config.ServersPanel).fullBackGroup.GetComponent<UIWidget>().localSize);
        Assert.Equal(screen, Open<CreatePlayerPanel>(nameof(CreatePlayerPanel)).fullBackGroup.GetComponent<UIWidget>().localSize);
    }

    [Fact]
    public void CommanderNameIsCheckedBeforeAnythingIsSent()
    {
        Servers(string.Empty);
        CreatePlayerPanel create = Open<CreatePlayerPanel>(nameof(CreatePlayerPanel));
        // Twenty dice rolls; none may leave the name empty.
        for (int i = 0; i < 20; i++)
        {
            Click(create.ButtonDice);
            Assert.NotEqual(string.Empty, create.nickName.value);
        }
        create.nickName.value = "Mybadword";
        Click(create.BtnStart);
        // Both name checks run locally: after them no connection is open and the account name is
        // not the rejected one.
        Assert.Equal("This name contains a forbidden word", Tip());
        create.nickName.value = "ab";
        Click(create.BtnStart);
        Assert.Equal("This name is too short", Tip());
        Assert.False(NetManager.GetInstance().Connected);
        Assert.NotEqual("ab", AccountControl.GetInstance().GetAccount().name);
    }

    // A channel SDK's sign-in reaches the game only through its callback: the tests make the call the SDK would.
    // Boots to the start panel with the channel's sign-in item in place, as its prefab would put it.
    private T SignInItem<T>(ChannelType channel, string loginScript, string gameScript) where T : BaseLoginItem
    {
        Servers(loginScript, gameScript);
        StartPanel start = Panel<StartPanel>(Config.StartPanel);
        // Three frames pass before the channel is switched, so the start panel's own setup has
        // run; the item is then made from the resource named after its type and set as the panel's
        // loginItem.
        StartTests.RunUntil(() => false, 3);
        AccountControl.Channel = channel;
        T item = NGUITools.AddChild(start.gameObject, Resources.Load<GameObject>(typeof(T).Name)).GetComponent<T>();
        start.loginItem = item;
        return item;
    }

    [Fact]
    public void EFunSignInLogsInThroughTheLoginServerAndEntersTheGame()
    {
        Login_EFunItem item = SignInItem<Login_EFunItem>(ChannelType.Android_EFun, "/loginEFun 1,1001,127.0.0.1:PORT,tok",
            "41001 41002 b:1 i:1001 t:Captain b:1 b:10 i:0 i:0 i:100 i:60 i:60 i:0 i:0 b:0 i:0");
        // LoginOK receives this JSON as the SDK's success callback would pass it; the asserts show
        // it marks EFunState signed in with the userid.
        new GameObject("EFunCallBack").AddComponent<EFunCallBack>().LoginOK(
            "{\"code\":\"1000\",\"message\":\"ok\",\"sign\":\"s1\",\"timestamp\":\"1700000000\",\"userid\":\"ef42\"}");
        Assert.True(EFunState.isLogin);
        Assert.Equal("ef42", EFunState.userid);
        // After sign-in the item's account label shows config string 998.
        Assert.Equal(Config.ConfigString[998], item.account.text);

        // Starting sends the EFun sign-in through the login server; the game server's reply makes
        // the player, and logicid 3 is saved.
        item.StartGame();
        Assert.True(StartTests.RunUntil(() => PlayerPanel.instance != null && PlayerPanel.instance.gameObject.activeInHierarchy));
        Assert.True(AccountControl.GetInstance().IsLoginSdk);
        Assert.Equal(1001u, AccountControl.udid);
        Assert.Equal("Captain", GameManager.GetInstance().GetPlayer().name);
        Assert.Equal(3, PlayerPrefs.GetInt("logicid"));
    }

    [Fact]
    public void EachGuestRegistersWithAPasswordOfItsOwn()
    {
        Login_RussItem item = SignInItem<Login_RussItem>(ChannelType.Android_RusPrivaLor, "/regist 0,1003,127.0.0.1:PORT,tok", string.Empty);
        string[] passwords = new string[2];
        for (int i = 0; i < 2; i++)
        {
            // Preferences are cleared each round so the second guest cannot reuse the first one's
            // saved password.
            PlayerPrefs.DeleteAll();
            item.Login_Guest();
            // The guest is registered once the saved login name equals the device UUID.
            Assert.True(StartTests.RunUntil(() => PlayerPrefs.GetString("loginName") == FaceBookSdk.GetUUID()));
            passwords[i] = PlayerPrefs.GetString("loginPassword");
        }
        Assert.NotEqual(passwords[0], passwords[1]);
    }

    [Fact]
    public void FaceBookSignInShowsTheSignedInBlockAndLogoutReturnsToTheStart()
    {
        Login_RussItem item = SignInItem<Login_RussItem>(ChannelType.Android_FaceBook, string.Empty, string.Empty);
        // A Login callback with code 0 signs in through the SDK: the signed-in block shows, the
        // channel choice and the start panel's own login block hide.
        FaceBookCallbackMessage.OnGameSdkCallback("{\"callbackType\":\"Login\",\"code\":0,\"data\":\"ok\"}");
        Assert.True(AccountControl.GetInstance().IsLoginSdk);
        Assert.True(item.SecondEnter.activeSelf);
        Assert.False(item.FirstChannel.activeSelf);
        Assert.False(((StartPanel)PanelManager.GetInstance().GetPanel(Config.StartPanel)).selfLoginObj.activeSelf);

        // The stand-in holds no access token: the start asks the SDK again and sends nothing.
        item.StartGame();
        StartTests.RunUntil(() => false, 30);
        Assert.False(NetManager.GetInstance().Connected);

        // A Logout callback clears the SDK sign-in and the start panel returns with its login
        // block shown.
        FaceBookCallbackMessage.OnGameSdkCallback("{\"callbackType\":\"Logout\",\"code\":0,\"data\":\"\"}");
        Assert.False(AccountControl.GetInstance().IsLoginSdk);
        Assert.True(StartTests.RunUntil(() => PanelManager.GetInstance().GetPanel(Config.StartPanel) is StartPanel s
            && s.gameObject.activeInHierarchy && s.LoginObj.activeSelf));
    }
}
