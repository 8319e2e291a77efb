using System;
using System.IO;
using GameClientNet;
using Server;
using UnityEngine;
using Xunit;

// A channel SDK's sign-in reaches the game only through its callback: the test makes the call the SDK would.
public class SdkCallbackTests : IDisposable
{
    private readonly string prefsPath = Application.persistentDataPath;
    private LoginServer login;
    private GameServer game;

    public SdkCallbackTests()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "sdkcb-tests");
        PlayerPrefs.DeleteAll();
        AccountControl.udid = 0;
    }

    public void Dispose()
    {
        NetManager.GetInstance().CloseNet();
        NetMsg.RecvMsg();
        if (game != null) game.Stop();
        if (login != null) login.Stop();
        AccountControl.Channel = ChannelType.App_Store;
        AccountControl.GetInstance().IsLoginSdk = false;
        EFunState.isLogin = false;
        EFunState.userid = EFunState.sign = EFunState.timestamp = string.Empty;
        PlayerPrefs.DeleteAll();
        Application.persistentDataPath = prefsPath;
    }

    // Boots to the start panel with the channel's sign-in item in place, as its prefab would put it.
    private T Start<T>(ChannelType channel, string loginScript, string gameScript) where T : BaseLoginItem
    {
        game = new GameServer(gameScript);
        game.Start();
        login = new LoginServer(loginScript.Replace("PORT", game.Port.ToString()) +
            "\n/getServerList {\"list\":[{\"logicid\":3,\"logicname\":\"S3\",\"logicip\":\"127.0.0.1:1\",\"status2\":1}]}", 18080);
        login.Start();
        StartTests.Boot();
        StartPanel start = null;
        Assert.True(StartTests.RunUntil(() => (start = PanelManager.GetInstance().GetPanel(Config.StartPanel) as StartPanel) != null
            && start.loadLabel.text == "100%"));
        StartTests.RunUntil(() => false, 3);
        AccountControl.Channel = channel;
        T item = NGUITools.AddChild(start.gameObject, Resources.Load<GameObject>(typeof(T).Name)).GetComponent<T>();
        start.loginItem = item;
        return item;
    }

    [Fact]
    public void EFunSignInLogsInThroughTheLoginServerAndEntersTheGame()
    {
        Login_EFunItem item = Start<Login_EFunItem>(ChannelType.Android_EFun, "/loginEFun 1,1001,127.0.0.1:PORT,tok",
            "41001 41002 b:1 i:1001 t:Captain b:1 b:10 i:0 i:0 i:100 i:60 i:60 i:0 i:0 b:0 i:0");
        new GameObject("EFunCallBack").AddComponent<EFunCallBack>().LoginOK(
            "{\"code\":\"1000\",\"message\":\"ok\",\"sign\":\"s1\",\"timestamp\":\"1700000000\",\"userid\":\"ef42\"}");
        Assert.True(EFunState.isLogin);
        Assert.Equal("ef42", EFunState.userid);
        Assert.Equal(Config.ConfigString[998], item.account.text);

        item.StartGame();
        Assert.True(StartTests.RunUntil(() => PlayerPanel.instance != null && PlayerPanel.instance.gameObject.activeInHierarchy));
        Assert.True(AccountControl.GetInstance().IsLoginSdk);
        Assert.Equal(1001u, AccountControl.udid);
        Assert.Equal("Captain", GameManager.GetInstance().GetPlayer().name);
        Assert.Equal(3, PlayerPrefs.GetInt("logicid"));
    }

    [Fact]
    public void FaceBookSignInShowsTheSignedInBlockAndLogoutReturnsToTheStart()
    {
        Login_RussItem item = Start<Login_RussItem>(ChannelType.Android_FaceBook, string.Empty, string.Empty);
        FaceBookCallbackMessage.OnGameSdkCallback("{\"callbackType\":\"Login\",\"code\":0,\"data\":\"ok\"}");
        Assert.True(AccountControl.GetInstance().IsLoginSdk);
        Assert.True(item.SecondEnter.activeSelf);
        Assert.False(item.FirstChannel.activeSelf);
        Assert.False(((StartPanel)PanelManager.GetInstance().GetPanel(Config.StartPanel)).selfLoginObj.activeSelf);

        // The stand-in holds no access token: the start asks the SDK again and sends nothing.
        item.StartGame();
        StartTests.RunUntil(() => false, 30);
        Assert.False(NetManager.GetInstance().Connected);

        FaceBookCallbackMessage.OnGameSdkCallback("{\"callbackType\":\"Logout\",\"code\":0,\"data\":\"\"}");
        Assert.False(AccountControl.GetInstance().IsLoginSdk);
        Assert.True(StartTests.RunUntil(() => PanelManager.GetInstance().GetPanel(Config.StartPanel) is StartPanel s
            && s.gameObject.activeInHierarchy && s.LoginObj.activeSelf));
    }

}
