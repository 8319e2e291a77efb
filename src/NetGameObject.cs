/*
 * Ties the client network loop to Unity's lifecycle: Start initializes NetMsg, and Update polls it
 * for received messages each frame. On quit or pause, when IsChongZhi is off, a player exists and
 * the connection is up, timers stop and the connection closes. A pause during a fight that is
 * neither a demo nor the guide also shows the fight pause dialog. On resume without a connection,
 * ReconnectionE reconnects behind a loading screen and then refreshes the current panel.
 */
using System.Collections;
using GameClientNet;
using UnityEngine;

public class NetGameObject : MonoBehaviour
{
    public NetGameObject()
    {
    }

    private void Start()
    {
        NetMsg.Init(false);
    }

    private void Update()
    {
        // Runs once per frame, so received messages are handled at frame rate.
        NetMsg.RecvMsg();
    }


    void OnApplicationQuit()
    {
        if (!GameManager.IsChongZhi)
        {
            if (GameManager.GetInstance().GetPlayer() != null)
            {
                if (NetManager.GetInstance().Connected)
                {
                    // In FightDemo mode the connection is left open on quit.
                    if (this.battleController != null && this.battleController.battleMode != BattleMode.FightDemo)
                    {
                        TimeManager.GetInstance().StopAllTime();
                        NetManager.GetInstance().CloseNet();
                    }
                }
            }
        }
    }

    private void OnApplicationPause(bool paused)
    {
        Debug.Log("OnApplicationPause: " + paused);
        try
        {
            if (paused)
            {
                if (!GameManager.IsChongZhi)
                {
                    if (GameManager.GetInstance().GetPlayer() != null)
                    {
                        if (NetManager.GetInstance().Connected)
                        {
                            TimeManager.GetInstance().StopAllTime();
                            NetManager.GetInstance().CloseNet();
                            if (PanelManager.GetInstance().GetCurrentPanel() is FightPanel)
                            {
                                // A demo fight or the guide still loses its connection but gets no
                                // pause dialog, and the dialog is skipped while the exit dialog is
                                // showing.
                                var battleController = (BattleController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE);

                                if (battleController.battleMode != BattleMode.FightDemo && !GameManager.GetInstance().IsInGuide)
                                {
                                    if (!FightPanel.IsShowExitFight)
                                    {
                                        var fightPanel = ((FightPanel)PanelManager.GetInstance().GetPanel(Config.FightPanel));
                                        fightPanel.ShowPauseFight();
                                    }
                                }

                            }
                        }
                    }
                }
                // Music stops on every pause, even when the network branch above was skipped.
                MusicManager.instance.StopAll();
            }
            else
            {
                if (!GameManager.IsChongZhi)
                {
                    if (GameManager.GetInstance().GetPlayer() != null)
                    {
                        if (!NetManager.GetInstance().Connected)
                        {
                            // Runs on GameManager rather than on this component.
                            GameManager.GetInstance().StartCoroutine(this.ReconnectionE());
                        }
                    }
                    // Music replays whenever IsChongZhi is off, whatever the connection state.
                    MusicManager.instance.RePlay();
                }
            }
        }
        catch (System.Exception e)
        {
            // Exceptions are logged instead of being thrown out of Unity's pause callback.
            Debug.Log(e.ToString());
        }
    }


    public IEnumerator ReconnectionE()
    {
        LoadingControl.GetInstance().StartLoading(300, false, 1f);
        // Closes any existing connection before reconnecting to the host and port taken from
        // AccountControl.uri.
        NetManager.GetInstance().CloseNet();

        yield return GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ConnectServer(AccountControl.GetInstance().uri.Host, (ushort)AccountControl.GetInstance().uri.Port, 200));

        if (NetManager.GetInstance().Connected)
        {
            // A demo fight only restarts its timers; other modes ask CodeAction to restore the
            // session.
            if (this.battleController != null && this.battleController.battleMode == BattleMode.FightDemo)
            {
                TimeManager.GetInstance().ReStartAllTime();
            }
            else
            {
                CodeAction.GetInstance().Reconnection();
                LoadingControl.GetInstance().StartLoading(0, false, 0f);
            }
        }
        else
        {
            TipManager.GetInstance().ShowReconnectionTip();
            LoadingControl.GetInstance().EndLoading(300);
        }
        // Reached on both branches, after any reconnect attempt.
        LoadingControl.GetInstance().EndLoading(300);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }


    /// <summary>
    /// Looked up again on each access, so it throws if GetPlayer returns null.
    /// </summary>
    private BattleController battleController
    {
        get
        {
            return (BattleController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE);
        }
    }
}
