using System.Collections.Generic;

/// <summary>
/// One tutorial sequence. id is the GuideType value; EndStepServer and EndStepClient are 1-based
/// positions in steps at which the guide is reported done; nextGuide 0 ends the chain.
/// </summary>
public class GuideQueueInfo
{
    public int id;
    public string stepList = "";
    public int nextGuide;
    public int EndStepServer;
    public int EndStepClient;
    public List<int> steps = new List<int>();
}
