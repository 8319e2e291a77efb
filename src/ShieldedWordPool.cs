/*
 * Loads blocked words from "Data/shieldWord" into a static table mapping id to text. The two
 * static methods use it to mask these words in a string or to detect them. Both do nothing when
 * the account's area type is Russian.
 */
using System.Collections;
using System.Collections.Generic;

public class ShieldedWordPool : IDatabase
{
    /// <summary>
    /// Row template passed to the XML loader. Only the id and msg of each loaded row are kept.
    /// </summary>
    class ShieldedWord
    {
        public int id;
        public string msg;
    }
    static Dictionary<int, string> ShieldedWordFAC = new Dictionary<int, string>();

    public override IEnumerator Read()
    {
        ShieldedWordFAC.Clear();

        ShieldedWord word = new ShieldedWord();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(word, "Data/shieldWord"));
        List<object> data = XmlHelper.GetInstance().alList;
        for (int i = 0; i < data.Count; i++)
        {
            word = (ShieldedWord)data[i];
            ShieldedWordFAC.Add(word.id, word.msg);
        }
    }

    public override IEnumerator ReRead()
    {
        ShieldedWordFAC.Clear();
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    public static string CheckStr(string str)
    {
        string tempStr = str;
        if (AccountControl.GetInstance().GetAreaType() != AreaType.Russian)
        {
            // Each word is tested against the unchanged input but replaced in the running result.
            // With words "ab" then "bc" and input "abc", "ab" is replaced first, giving "***c".
            // "bc" is still found in the input, but there is nothing left to replace.
            foreach (string item in ShieldedWordFAC.Values)
            {
                if (str.Contains(item))
                {
                    tempStr = tempStr.Replace(item, "***");
                }
            }
        }
        return tempStr;
    }

    public static bool IsHaveShieldWorld(string str)
    {
        if (AccountControl.GetInstance().GetAreaType() == AreaType.Russian)
        {
            return false;
        }
        foreach (string item in ShieldedWordFAC.Values)
        {
            if (str.Contains(item))
            {
                return true;
            }
        }
        return false;
    }
}
