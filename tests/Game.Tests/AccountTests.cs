using System;
using System.IO;
using GameClientNet;
using Server;
using UnityEngine;
using Xunit;

public class AccountTests : IDisposable
{
    private readonly string prefsPath = Application.persistentDataPath;
    private LoginServer login;
    private GameServer game;

    public AccountTests()
    {
        // Saved accounts stay in this class's own folder: a saved name makes every boot sign in.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "acct-tests");
        PlayerPrefs.DeleteAll();
        AccountControl.udid = 0;
    }

    public void Dispose()
    {
        NetManager.GetInstance().CloseNet();
        NetMsg.RecvMsg();
        if (game != null) game.Stop();
        if (login != null) login.Stop();
        PlayerPrefs.DeleteAll();
        Application.persistentDataPath = prefsPath;
    }

    // Login server on the settings' port, game server anywhere: the login reply names its port.
    private void Servers(string loginScript, string gameScript = "")
    {
        game = new GameServer(gameScript);
        game.Start();
        login = new LoginServer(loginScript.Replace("PORT", game.Port.ToString()) +
            "\n/getServerList {\"list\":[{\"logicid\":3,\"logicname\":\"S3\",\"logicip\":\"127.0.0.1:1\",\"status2\":1}]}", 18080);
        login.Start();
        StartTests.Boot();
        Assert.True(StartTests.RunUntil(() => Panel<StartPanel>(Config.StartPanel) != null && Panel<StartPanel>(Config.StartPanel).loadLabel.text == "100%"));
    }

    private static T Panel<T>(string name) where T : BasePanel
    {
        T panel = PanelManager.GetInstance().GetPanel(name) as T;
        return panel != null && panel.gameObject.activeInHierarchy ? panel : null;
    }

    private static T Open<T>(string name) where T : BasePanel
    {
        PanelManager.GetInstance().ShowPanel(name);
        Assert.True(StartTests.RunUntil(() => Panel<T>(name) != null));
        StartTests.RunUntil(() => false, 2);
        return Panel<T>(name);
    }

    private static void Click(GameObject go)
    {
        UICamera.Notify(go, "OnClick", null);
    }

    private static string Tip()
    {
        FloatTip[] tips = UnityEngine.Object.FindObjectsOfType<FloatTip>();
        return tips.Length > 0 ? tips[tips.Length - 1].contentLabel.text : null;
    }

    [Fact]
    public void RegisterPickServerCreateCommanderEntersTheGame()
    {
        Servers("/regist 0,1002,127.0.0.1:PORT,tok\n/login 1,1002,127.0.0.1:PORT,tok\n/getLogicPlayer?account_id=1002 3",
            "41001 41002 b:0\n41003 41004 b:1 i:1002 t:Nemo b:1 b:1 i:0 i:0 i:0 i:60 i:60 i:0 i:0 b:1 b:1 i:500 i:0");
        RegisterPanel register = Open<RegisterPanel>(Config.RegisterPanel);
        register.username.value = "newcap";
        register.password.value = "pw1";
        Click(register.BtnRegister);
        Assert.True(StartTests.RunUntil(() => Panel<ServersPanel>(Config.ServersPanel) != null));
        Assert.Equal("newcap", PlayerPrefs.GetString("loginName"));
        Assert.Equal("Account registered", Tip());

        // The account's player is on S3 (the logic player interface): the item marks it.
        ServerItem server = null;
        Assert.True(StartTests.RunUntil(() => (server = Panel<ServersPanel>(Config.ServersPanel).lastLoginServers.GetComponentInChildren<ServerItem>()) != null
            && server.roleObj.activeSelf));
        Click(server.gameObject);
        Assert.True(StartTests.RunUntil(() => Panel<StartPanel>(Config.StartPanel) != null));
        Click(Panel<StartPanel>(Config.StartPanel).BtnStart);

        CreatePlayerPanel create = null;
        Assert.True(StartTests.RunUntil(() => (create = Panel<CreatePlayerPanel>(nameof(CreatePlayerPanel))) != null));
        Assert.NotEqual(string.Empty, create.nickName.value);
        create.nickName.value = "Nemo";
        Click(create.BtnStart);
        Assert.True(StartTests.RunUntil(() => PlayerPanel.instance != null && PlayerPanel.instance.gameObject.activeInHierarchy));
        Player player = GameManager.GetInstance().GetPlayer();
        Assert.Equal(1002u, player.id);
        Assert.Equal("Nemo", player.name);
        Assert.Equal(500, player.Diamond);
        Assert.Equal(3, AccountControl.GetInstance().currentServerId);
    }

    [Fact]
    public void EmptyAccountOrPasswordShowsItsTipAndSendsNothing()
    {
        // Nothing but the server list is answered: a request sent would fail with tip 22.
        Servers(string.Empty);
        LoginPanel loginPanel = Open<LoginPanel>(Config.LoginPanel);
        loginPanel.loginName.value = string.Empty;
        Click(loginPanel.BtnLogin);
        Assert.Equal("Please enter your account", Tip());
        loginPanel.loginName.value = "cap";
        loginPanel.loginPassword.value = string.Empty;
        Click(loginPanel.BtnLogin);
        StartTests.RunUntil(() => false, 60);
        Assert.Equal("Please enter your password", Tip());

        RegisterPanel register = Open<RegisterPanel>(Config.RegisterPanel);
        register.password.value = " ";
        Click(register.BtnRegister);
        StartTests.RunUntil(() => false, 60);
        Assert.Equal("Please enter an account and a password", Tip());
        Assert.Equal(0u, AccountControl.udid);
    }

    [Fact]
    public void WrongPasswordShowsItsTipAndKeepsNoAccount()
    {
        Servers("/login 4");
        LoginPanel loginPanel = Open<LoginPanel>(Config.LoginPanel);
        loginPanel.loginName.value = "cap";
        loginPanel.loginPassword.value = "bad";
        Click(loginPanel.BtnLogin);
        Assert.True(StartTests.RunUntil(() => Tip() == "Wrong account or password"));
        Assert.NotNull(Panel<LoginPanel>(Config.LoginPanel));
        Assert.Equal(string.Empty, PlayerPrefs.GetString("loginName"));
    }

    [Fact]
    public void CommanderNameIsCheckedBeforeAnythingIsSent()
    {
        Servers(string.Empty);
        CreatePlayerPanel create = Open<CreatePlayerPanel>(nameof(CreatePlayerPanel));
        for (int i = 0; i < 20; i++)
        {
            Click(create.ButtonDice);
            Assert.NotEqual(string.Empty, create.nickName.value);
        }
        create.nickName.value = "Mybadword";
        Click(create.BtnStart);
        Assert.Equal("This name contains a forbidden word", Tip());
        create.nickName.value = "ab";
        Click(create.BtnStart);
        Assert.Equal("This name is too short", Tip());
        Assert.False(NetManager.GetInstance().Connected);
        Assert.NotEqual("ab", AccountControl.GetInstance().GetAccount().name);
    }
}
