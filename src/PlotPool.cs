/*
 * Loads plot rows and turns each into a list of dialogue lines, with speaker name, image,
 * nationality and side filled in. Rows are then grouped by stage id. Read calls SetDialogue on
 * every row, and SetDialogue relies on SplitWords, SplitDialogue and ReplaceWildcard. GetInfo
 * returns the first or second row of a stage. Placeholders "{n1}" to "{n5}" stand for numbered NPC
 * names.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// 剧情数据池
/// </summary>
public class PlotPool : IDatabase
{
    /// <summary>
    /// 剧情数据表
    /// </summary>
    static Dictionary<int, PlotInfo> AllyTable = new Dictionary<int, PlotInfo>();
    static Dictionary<int, PlotInfo> AxisTable = new Dictionary<int, PlotInfo>();
    public static string[] WILD_CARD = { "{my}", "{n1}", "{n2}", "{n3}", "{n4}", "{n5}" };
    readonly string[] Const_Word = { "{my}", "{n1}", "{n2}", "{n3}", "{n4}", "{n5}" };
    /// <summary>
    /// Maps each guanKaId to its rows in file order, so index 0 is the first row read for that
    /// stage.
    /// </summary>
    static Dictionary<int, List<PlotInfo>> TableInfo = new Dictionary<int, List<PlotInfo>>();

    /// <summary>
    /// 玩家数据
    /// </summary>
    Player player { get { return GameManager.GetInstance().GetPlayer(); } }

    /// <summary>
    /// 读表
    /// </summary>
    public override IEnumerator Read()
    {
        TableInfo.Clear();
        PlotInfo info = new PlotInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(info, "Data/" + "plot"));
        List<object> datas = XmlHelper.GetInstance().alList;

        foreach (object data in datas)
        {
            info = (PlotInfo)data;

            // Replaces the two-character text "\n" from the data with real line breaks before the
            // dialogue is split.
            info.dialogue = info.dialogue.Replace("\\n", "\n");

            if (info.nationality != null)
            {
                String[] nationalityStr = info.nationality.Split('$');
                for (int i = 0; i < nationalityStr.Length;i++ )
                {
                    info.nationalityList.Add(int.Parse(nationalityStr[i]));
                }
            }

            SetDialogue(info);

            // A stage seen before gets the row appended, so file order is kept within each stage.
            if (!TableInfo.ContainsKey(info.guanKaId))
            {
                List<PlotInfo> tempList = new List<PlotInfo>();
                tempList.Add(info);
                TableInfo.Add(info.guanKaId, tempList);
            }
            else
            {
                TableInfo[info.guanKaId].Add(info);
            }
        }
    }

    /// <summary>
    /// 重载表
    /// </summary>
    public override IEnumerator ReRead()
    {
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    public static PlotInfo GetInfo(int GuanKaId,int TimeId)
    {
        Player player= GameManager.GetInstance().GetPlayer();

        if (TableInfo.ContainsKey(GuanKaId))
        {
            // TimeId 1 picks the first row. Any other value picks the second row if the stage has
            // at least two, otherwise the first; an unknown stage gives null.
            if (TimeId == 1) return TableInfo[GuanKaId][0];

            if (TableInfo[GuanKaId].Count >= 2)
                return TableInfo[GuanKaId][1];
            else
                return TableInfo[GuanKaId][0];
        }
        return null;
    }

    public void SetDialogue(PlotInfo plotInfo)
    {
        plotInfo.Dialogue_List.Clear();
        string[] names = SplitWords(plotInfo.npcName);
        string[] npcImages = SplitWords(plotInfo.npcImage);
        // npcName, npcImage and dialogue are parallel '$' lists, and each dialogue entry has the
        // form "speaker|words".
        string[] dialogues = SplitWords(plotInfo.dialogue);


        for (int index = 0; index < dialogues.Length; index++)
        {
            DialogueInfo info = new DialogueInfo();
            string[] ss = SplitDialogue(dialogues[index]);

            info.Name = ss[0];
            info.Words = ss[1];

            // A "{nK}" speaker takes the K-th name, image and nationality, reading K from the
            // third character. Odd K go to team 1 and even K to team 2, so "{n3}" uses names[2]
            // and Team 1. "{my}" and "{defaultName}" speakers are left as written.
            if (info.Name != Const_Word[0] && info.Name != "{defaultName}")
            {
                string name = info.Name[2] + "";
                int number = int.Parse(name);
                info.Name = names[number - 1];
                info.npcImage = npcImages[number - 1];
                info.nationality = plotInfo.nationalityList[number - 1];
                if (number % 2 == 1) info.Team = 1;
                else info.Team = 2;

            }

            this.ReplaceWildcard(info,names);

            plotInfo.Dialogue_List.Add(info);

        }

    }

    public void ReplaceWildcard(DialogueInfo info, string[] paras)
    {
        int len = paras.Length;
        for (int i = 0; i < len; i++)
        {
            // Replaces "{n1}" with paras[0], "{n2}" with paras[1], and so on. Const_Word holds
            // five numbered placeholders, so at most five names can be applied.
            info.Words = info.Words.Replace(Const_Word[i + 1], paras[i]);
        }
    }

    public string[] SplitWords(string str)
    {
        string[] ss = str.Split('$');
        for (int i = 0; i < ss.Length; i++)
        {
            // Both placeholders become the same fixed text, so the name list used for replacement
            // never carries them.
            if (ss[i] == "{my}") ss[i] = "我";
            else if (ss[i] == "{defaultName}") ss[i] = "我";
        }
        return ss;
    }
    public string[] SplitDialogue(string str)
    {
        string[] ss = str.Split('|');
        return ss;
    }
}
