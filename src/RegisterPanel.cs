/*
 * Account registration screen. Init wires the buttons and the show-password toggle, then fills the
 * form with a random 8-character name and an empty password and marks AccountControl as
 * registering. OnRegister checks both fields and starts the channel's register coroutine.
 * ReturnBack clears the registering flag.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class RegisterPanel : BasePanel
{
    public UIInput username;
    public UIInput password;
    public UIToggle showPass;

    public GameObject titleObj0;
    public UITexture titleSprite;
    public GameObject BtnRegister;
    public GameObject BtnBack;

    public override IEnumerator Init()
    {
        UIEventListener.Get(BtnRegister).onClick = delegate { OnRegister(); };
        UIEventListener.Get(BtnBack).onClick = delegate { OnBack(); };
        EventDelegate.Add(showPass.onChange, ShowPass);
        // Called once here so the password field's input type matches the toggle's starting state.
        ShowPass();
        username.value = PlayerPrefs.GetString("loginName", string.Empty);
        password.value = PlayerPrefs.GetString("loginPassword", string.Empty);

        List<ServerInfo> serverInfoList = AccountControl.GetInstance().serList;

        // Runs after the PlayerPrefs values are loaded, so the saved name and password are always
        // replaced by the quick-register values.
        RapidLogin();
        // Waits for the base panel Init through GameManager's coroutine runner.
        yield return GameManager.GetInstance().StartCoroutine(base.Init());  
    }

    public override IEnumerator Show()
    {
        PlayerTitle.GetInstance().HidePlayerTitle();

        yield break;
    }

    public override void Refresh()
    {
        
        titleObj0.SetActive(true);
        if (titleSprite != null)
        {
            titleSprite.MakePixelPerfect();
        }
        
        base.Refresh();
    }

    //快速注册
    void RapidLogin()
    {
        // Guid.ToString() starts with 8 hex digits followed by a dash, so the first 8 characters
        // contain no dash. The Replace call changes nothing, and the name is 8 characters such as
        // "3f2a9c01".
        username.value = System.Guid.NewGuid().ToString().Substring(0, 8).Replace("-", string.Empty);
        password.value = string.Empty;

        // Stays set until ReturnBack clears it.
        AccountControl.GetInstance().IsRegister = true;
    }

    public void OnRegister()
    {
        // Blank or whitespace-only input shows tip 20076. Input that is present but fails the
        // character checks shows tip 41050.
        if (username.value.Trim() != string.Empty && password.value.Trim() != string.Empty)
        {
            if (IsUsername(username.value.Trim()) && IsPassword(password.value.Trim()))
            {
                string deviceId = string.Empty;

                // The Android_Sj branch sends the trimmed values. The other branch sends the field
                // values as typed, with an empty device id.
                if (AccountControl.Channel == ChannelType.Android_Sj)
                {
                    GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().RegistSJ(username.value.Trim(), password.value.Trim(), true));
                }else
                {
                    GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().Regist(username.value, password.value, deviceId));
                }
                
            }
            else
            {
                TipManager.GetInstance().ShowTip(41050);
            }
        }
        else
        {
            TipManager.GetInstance().ShowTip(20076);
        }
    }
    /// <summary>
    /// Matches exactly four lowercase letters followed by four digits, such as "abcd1234".
    /// </summary>
    public bool IsSJUsername(string name)
    {
        Regex rg = new Regex(@"^[a-z]{4}[0-9]{4}$");
        return rg.IsMatch(name);
    }
    /// <summary>
    /// Matches exactly six digits, such as "123456".
    /// </summary>
    public bool IsSJPassword(string pwd)
    {
        Regex rg = new Regex(@"^[0-9]{6}$");
        return rg.IsMatch(pwd);
    }
    /// <summary>
    /// Needs one or more ASCII letters, digits or underscores, so "user_01" passes while "user-01"
    /// and the empty string fail.
    /// </summary>
    public bool IsUsername(string name)
    {
        Regex rg = new Regex(@"^[a-zA-Z0-9_]+$");
        return rg.IsMatch(name);
    }

    public bool IsPassword(string pwd)
    {
        Regex rg = new Regex(@"^[a-zA-Z0-9_]+$");
        return rg.IsMatch(pwd);
    }

    public void OnBack()
    {
        PanelManager.GetInstance().ShowPanel(Config.LoginPanel, false);
    }

    /// <summary>
    /// A checked toggle shows the password as plain text and an unchecked one masks it. UpdateLabel
    /// redraws the field so the change shows right away.
    /// </summary>
    public void ShowPass()
    {
        if (showPass.value)
        {
            password.inputType = UIInput.InputType.Standard;
        }
        else
        {
            password.inputType = UIInput.InputType.Password;
        }

        password.UpdateLabel();
    }

    public override void ReturnBack()
    {
        // Clears the flag that RapidLogin set before going back to the previous window.
        AccountControl.GetInstance().IsRegister = false;
        PanelManager.GetInstance().ShowPreviousWindow();
    }
}
