/*
 * Singleton MonoBehaviour for resource loading and the version check. GetInstance creates it on a
 * new GameObject kept across scene loads, and LoadExist forwards to Resources.Load. JudgeVersion
 * sets the flags a caller polls: no errors, Newest and download finished, all in one step.
 * VersionDownTest fetches one URL with WWW and writes the bytes under persistentDataPath/Res,
 * named after the URL's file name.
 */
using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// Loads the resources and checks the client's version. No download server exists, so the check
/// finds the shipped resources current.
/// </summary>
public class ResManager : MonoBehaviour
{
    public enum UpdateState
    {
        None = 0,
        Newest = 1,
        ForceUpdate = 2,
        TestOver = 3,
        VersionNotDownload = 4,
        VersionNotOnLine = 5,
    }

    public class Version
    {
        public int version1;
        public int version2;
        public int version3;

        public static Version Parse(string str)
        {
            Version v = new Version();
            // A null string parses like an empty one. Missing or non-numeric parts stay 0, so
            // "2.5" gives 2.5.0 and "2.x.1" gives 2.0.1.
            string[] parts = (str ?? string.Empty).Split('.');
            if (parts.Length > 0) int.TryParse(parts[0], out v.version1);
            if (parts.Length > 1) int.TryParse(parts[1], out v.version2);
            if (parts.Length > 2) int.TryParse(parts[2], out v.version3);
            return v;
        }

        public override string ToString()
        {
            // Always prints three parts, so parsing "2.5" and printing it gives "2.5.0".
            return version1 + "." + version2 + "." + version3;
        }
    }

    private static ResManager instance;

    public UpdateState updateState = UpdateState.None;
    public bool isNetError = false;
    public bool isDownloadError = false;
    public bool isDownloadEnd = false;
    public string VersionError = string.Empty;
    public string GameUrl = string.Empty;
    public string FullGameUrl = string.Empty;
    public string UpdateVersionInfo = string.Empty;

    public static string FileWriteBaseUrl
    {
        get { return Application.persistentDataPath + "/Res/"; }
    }

    public static ResManager GetInstance()
    {
        if (instance == null)
        {
            GameObject go = new GameObject("ResManager");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<ResManager>();
        }
        return instance;
    }

    public static Object LoadExist(string path)
    {
        return Resources.Load(path);
    }

    public static Object LoadExist(string path, System.Type type)
    {
        return Resources.Load(path, type);
    }

    // The client's version is Config.ClientVersion (Data/settings).
    public Version GetClientVersion()
    {
        return Version.Parse(Config.ClientVersion);
    }

    public IEnumerator JudgeVersion()
    {
        isDownloadError = false;
        isNetError = false;
        // Every call reports Newest with no error and finishes in the same frame.
        updateState = UpdateState.Newest;
        isDownloadEnd = true;
        yield break;
    }

    /// <summary>
    /// Debug download of one file (TestBtn) into the download folder.
    /// </summary>
    public IEnumerator VersionDownTest(string path)
    {
        WWW www = new WWW(path);
        yield return www;
        // On a download error nothing is written.
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogError("VersionDownTest: " + www.error);
            yield break;
        }
        // CreateDirectory does nothing if the folder already exists. The name comes from the URL's
        // path without the query, so ".../a/b.txt?x=1" writes b.txt, overwriting any earlier file.
        Directory.CreateDirectory(FileWriteBaseUrl);
        File.WriteAllBytes(FileWriteBaseUrl + Path.GetFileName(new System.Uri(path).LocalPath), www.bytes);
    }
}
