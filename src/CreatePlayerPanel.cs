/*
 * Runs the character-creation screen, where the player picks a nickname and starts the game.
 * Update keeps the nickname input within a UTF-8 byte limit every frame and moves the input
 * between two anchors depending on focus. Init wires the buttons and fills a starting name, either
 * from the Tencent SDK or from OnRandomName. OnStartGame checks and trims the name, stores it on
 * the account, and starts CreatPlayer. CreatPlayer reconnects to the server and sends the
 * registration along with playerSchool.
 */
using UnityEngine;
using System.Collections;
using GameClientNet;
using System.Text.RegularExpressions;

public class CreatePlayerPanel : BasePanel
{
    public GameObject male;
    public GameObject female;

    public UISprite Sprite_Alli;
    public UISprite Sprite_Axis;

    public GameObject shadeObj;
    public GameObject initParentObj;

    public UIInput nickName;
    public GameObject ButtonDice;
    public GameObject BtnStart;

    public GameObject titleObj;
    public UIFullBackgroup fullBackGroup;
    public UITexture titleSprite;
    public GameObject nickObj;
    public GameObject topObj;
    public GameObject bomObj;

    /// <summary>
    /// Faction value sent with the registration in CreatePlayer; Init resets it through
    /// OnSelectAxis.
    /// </summary>
    byte playerSchool = 2;

    void Update()
    {
        // The limit is 18 bytes by default and 12 when the text is only ASCII letters, digits,
        // underscore or space. The check runs on the text before it is trimmed and filtered. For
        // example, 7 CJK characters take 21 bytes and are cut to 6 (18 bytes), while 15 ASCII
        // characters are cut to 12.
        int maxLen = 18;
        if (IsUsername(nickName.value))
        {
            maxLen = 12;
        }
        nickName.value = nickName.value.TrimStart();
        nickName.value = EmojiFilter.RemoveEmoji(nickName.value);
        // Drops the last character until the byte count fits, so the length is measured in encoded
        // bytes, not characters.
        while (System.Text.Encoding.UTF8.GetBytes(nickName.value).Length > maxLen)
        {
            nickName.value = nickName.value.Substring(0, nickName.value.Length - 1);
        }

        // While the input has focus, the nickname block is reparented under topObj at y -97.
        // Otherwise it sits at the origin of bomObj.
        if (nickName.isSelected == true)
        {
            nickObj.transform.parent = topObj.transform;
            nickObj.transform.localPosition = new Vector3(0, -97, 0);
        }
        else
        {
            nickObj.transform.parent = bomObj.transform;
            nickObj.transform.localPosition = new Vector3(0, 0, 0);
        }
    }

    public override IEnumerator Init()
    {
        UIEventListener.Get(ButtonDice).onClick = delegate { OnRandomName(); };
        UIEventListener.Get(BtnStart).onClick = delegate { OnStartGame(); };
        UIEventListener.Get(Sprite_Alli.gameObject).onClick = delegate { OnSelectAlli(); };
        UIEventListener.Get(Sprite_Axis.gameObject).onClick = delegate { OnSelectAxis(); };
        //统一判断,若是俄区,则隐藏"RANDOM"按钮
        if (AccountControl.GetInstance().GetAreaType() == AreaType.Russian)
        {
            NGUITools.SetActive(ButtonDice, false);
        }

        // A battle still running for an existing player is stopped before creation continues.
        if (GameManager.GetInstance().GetPlayer() != null)
        {
            BattleController bc = (BattleController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE);
            bc.StopBattle();
        }

        // Tencent builds keep the SDK nickname only when it is non-empty; otherwise the input
        // keeps its current value. Other channels get a random name, which itself does nothing in
        // the Russian area.
        if (AccountControl.Channel == ChannelType.Android_Tencent)
        {
            if (TencentSdk.tencentPersonInfo != null && !string.IsNullOrEmpty(TencentSdk.tencentPersonInfo.nickName))
            {
                nickName.value = TencentSdk.tencentPersonInfo.nickName;
            }
        }
        else
        {
            OnRandomName();
        }

        // Every Init starts from the default faction, whatever was chosen earlier.
        OnSelectAxis();

        if (AccountControl.GetInstance().GetAreaType() == AreaType.Korea)
        {
            fullBackGroup.enabled = false;
        }
        else
        {
            fullBackGroup.enabled = true;
        }

        // Waits for the base panel Init, run as a coroutine on GameManager.
        yield return GameManager.GetInstance().StartCoroutine(base.Init());
    }

    public override IEnumerator Show()
    {
        PlayerTitle.GetInstance().HidePlayerTitle();
        yield break;
    }

    public override void Refresh()
    {
        titleObj.SetActive(true);
        if (titleSprite)
        {
            titleSprite.MakePixelPerfect();
        }

        base.Refresh();
    }

    public void OnSelectAxis()
    {
        playerSchool = 2;
    }

    public void OnSelectAlli()
    {
        Sprite_Axis.color = new Color(0.3f, 0.3f, 0.3f, 255f);
        Sprite_Alli.color = Color.white;
        playerSchool = 2;
    }

    public void OnRandomName()
    {
        //统一判断,若是俄区,则随机名字按钮不生效
        if (AccountControl.GetInstance().GetAreaType() == AreaType.Russian)
        {
            return;
        }

        string str = string.Empty;
        // Tries up to 100 candidates, stopping at the first one that is non-empty and free of
        // shielded words. If all 100 fail, the last candidate is still written to the input.
        for (int i = 0; (string.IsNullOrEmpty(str) || ShieldedWordPool.IsHaveShieldWorld(str)) && i < 100; i++)
        {
            // Chinese and Korean put the family name first; every other language puts the given
            // name first.
            if (GameManager.GetInstance().language != GameLanguage.Chinese && GameManager.GetInstance().language != GameLanguage.Korean)
            {
                str = NicknamePool.RandomFirstName() + NicknamePool.RandomFamilyName();
            }
            else
            {
                str = NicknamePool.RandomFamilyName() + NicknamePool.RandomFirstName();
            }
        }
        nickName.value = str;
    }

    //判断是否是数字、英文字母、下划线、空格组成，true表示为的字符串是数字、英文字母、下划线、空格组成
    public bool IsUsername(string name)
    {
        // The pattern needs at least one character, so an empty string returns false.
        Regex r = new Regex("^[a-zA-Z0-9_ ]+$");
        return r.IsMatch(name);
    }

    //开始游戏，发起注册协议
    public void OnStartGame()
    {
        //检查名字合法性
        string trimChar = nickName.value.Trim();
        // The shielded-word and empty checks run on the trimmed text, before emoji are removed.
        if (ShieldedWordPool.IsHaveShieldWorld(trimChar))
        {
            TipManager.GetInstance().ShowTip(50015);
            return;
        }

        if (trimChar == string.Empty)
        {
            TipManager.GetInstance().ShowTip(50016);
            return;
        }

        string str = EmojiFilter.RemoveEmoji(trimChar);
        byte[] byteArr = System.Text.Encoding.UTF8.GetBytes(str);
        // Fewer than 3 bytes is rejected. "ab" (2 bytes) fails, while a single 3-byte CJK
        // character passes.
        if (byteArr.Length < 3)
        {
            TipManager.GetInstance().ShowTip(50017);
            return;
        }

        // Trims to 18 bytes whatever the script; this is not the 12-byte ASCII limit that Update
        // applies.
        if (byteArr.Length > 18)
        {
            do
            {
                str = str.Substring(0, str.Length - 1);
            } while (System.Text.Encoding.UTF8.GetBytes(str).Length > 18);
        }

        GameManager.GetInstance().IsDemo = false;
        AccountControl.GetInstance().GetAccount().name = str;
        // The coroutine is hosted by GameManager rather than this panel.
        GameManager.GetInstance().StartCoroutine(CreatPlayer());
    }

    public IEnumerator CreatPlayer()
    {
        // The current connection is closed first. If uri is null, or the reconnect fails, no
        // registration is sent and no tip is shown.
        GameClientNet.NetManager.GetInstance().CloseNet();
        if (AccountControl.GetInstance().uri != null)
        {
            yield return GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ConnectServer(AccountControl.GetInstance().uri.Host, (ushort)AccountControl.GetInstance().uri.Port, 200));
            if (GameClientNet.NetManager.GetInstance().Connected)
            {
                PlayerAction.GetInstance().RegistPlayer(AccountControl.udid, AccountControl.GetInstance().GetAccount().name, playerSchool, AccountControl.mess);
            }
        }
    }
}
