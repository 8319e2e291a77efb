/*
 * A chat word list item. It shows a shortened label, highlights itself on hover, keeps the full
 * text for GetItemValue, and hands its GameObject to the chat panel when chosen.
 */
using UnityEngine;

public class WordLabelItem : MonoBehaviour, IItemValue
{

    public UILabel word;
    public UISprite higlight;
    private string WordText;
    public void SetItemValue(object item)
    {
        // A non-string item throws InvalidCastException here.
        string value = (string)item;
        WordText = value;
        string titid = value;
        // Text is cut to six characters and ".." is always added. "greetings" becomes "greeti..",
        // and "hi" becomes "hi..".
        if (value.Length > 6)
        {
            titid = value.Remove(6);
        }
        word.text = titid + "..";
    }
    void OnHover(bool isOver)
    {
        if (isOver)
        {
            higlight.gameObject.SetActive(true);
            word.color = Color.white;
        }
        else
        {
            higlight.gameObject.SetActive(false);
            word.color = new Color(0.29f, 0.79f, 1f);
        }
    }
    public object GetItemValue()
    {
        return WordText;
    }
    public void WordChose()
    {
        ChatPanel panel = (ChatPanel)PanelManager.GetInstance().GetPanel(Config.ChatPanel);
        if (panel != null)
        {
            // Nothing happens if the panel is not found.
            panel.WordChose(gameObject);
        }
    }
}
