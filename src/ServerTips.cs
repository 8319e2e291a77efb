/*
 * Turns a server tip string into display text. SetTip splits the string on '|' and takes the first
 * field as the type. Type 1 looks up a tip in TipPool by the second field and fills its numbered
 * placeholders from the remaining fields, each passed through GetParamsStr. Type 2 uses the second
 * field as the text. GetTip returns the result, which stays null for any other type or for a
 * missing table entry.
 */
using System;
using System.Collections.Generic;

public class ServerTipInfo
{
    public ushort id;
    public string tip;
}

public class ServerTips
{
    private byte typeId; //1:普通（表数据），2：特殊（不常用信息）
    private ushort tipsId;

    private string text;
    private string tip;
    /// <summary>
    /// Collects raw parameters and is never cleared, so calling SetTip twice on one object appends
    /// to it.
    /// </summary>
    private List<string> paramsList = new List<string>();

    public void SetTip(string s)
    {
        string[] args = s.Split('|');
        if (args.Length > 0)
        {
            // A field that does not parse leaves typeId at 0, so neither branch below runs.
            byte.TryParse(args[0], out typeId);
        }
        if (args.Length > 1)
        {
            if (typeId == 1)
            {
                ushort.TryParse(args[1], out tipsId);
                TipInfo info = TipPool.GetTipInfo(tipsId);
                if (info != null)
                {
                    tip = info.description;
                    // Field i fills placeholder {i-1}: for "1|5|a|b", a replaces {1} and b
                    // replaces {2}.
                    for (int i = 2; i < args.Length; i++)
                    {
                        paramsList.Add(args[i]);
                        if (info != null)
                        {
                            tip = tip.Replace("{" + (i - 1) + "}", GetParamsStr(args[i]));
                        }
                    }
                }

            }
            else if (typeId == 2)
            {
                text = args[1];
                tip = text;
            }

        }
    }

    /// <summary>
    /// Resolves a comma-separated parameter. "{position},3" becomes the guild position name for 3,
    /// and "{captain},7" becomes officer 7's name, or an empty string if there is no such officer.
    /// A third field is prefixed: "{captain},7,x" gives x followed by the name. Null or empty input
    /// gives an empty string. Any other tag, too few fields or an unparsable number returns the
    /// input unchanged.
    /// </summary>
    public static string GetParamsStr(string str)
    {
        if (!string.IsNullOrEmpty(str))
        {
            string[] args = str.Split(',');
            if (args.Length > 0 && !string.IsNullOrEmpty(args[0]))
            {
                if (args[0].Equals("{position}"))
                {
                    if (args.Length > 1)
                    {
                        byte pos = 0;
                        if (byte.TryParse(args[1], out pos))
                        {
                            string str2 = string.Empty;
                            str2 = GuildPlayer.GetPosNameByPos(pos);
                            if (args.Length > 2)
                            {
                                str2 = args[2] + str2;
                            }
                            return str2;
                        }



                    }
                }
                else if (args[0].Equals("{captain}"))
                {
                    if (args.Length > 1)
                    {
                        int id = 0;
                        if (int.TryParse(args[1], out id))
                        {
                            string str2 = string.Empty;
                            OfficerInfo info = OfficerPool.GetInfo(id);
                            if (info != null)
                            {
                                str2 = info.name;
                                if (args.Length > 2)
                                {
                                    str2 = args[2] + str2;
                                }
                            }
                            return str2;
                        }

                    }
                }
            }
        }
        else
        {
            return string.Empty;
        }
        return str;
    }

    public string GetTip()
    {
        return tip;
    }
}
