/*
 * Loads UserTermsInfo records from "Data/RootDataLanguage" into a static table keyed by id, and
 * serves lookups from it.
 */
using System.Collections;
using System.Collections.Generic;
public class UserTermsPool : IDatabase {
    static Dictionary<int, UserTermsInfo> tabelData = new Dictionary<int, UserTermsInfo>();
    public override IEnumerator Read() {
        // Clearing first lets a reload replace the table, since Add would otherwise throw on ids
        // that are already present.
        tabelData.Clear();
        UserTermsInfo info = new UserTermsInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(info, "Data/RootDataLanguage"));
        List<object> objects = XmlHelper.GetInstance().alList;
        foreach (object obj in objects) {
            info = (UserTermsInfo)obj;
            // A duplicate id in the data makes Add throw.
            tabelData.Add(info.id, info);
        }
    }
    public static UserTermsInfo GetInfo(int id) {
        // Returns null for unknown ids, including before Read has finished.
        if (tabelData.ContainsKey(id))
            return tabelData[id];
        return null;
    }
    public override IEnumerator ReRead() {
        // Read runs as its own coroutine, and ReRead waits for the reload to finish.
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }
}
