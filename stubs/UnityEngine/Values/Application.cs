// Stand-in for the Unity engine: Application and RuntimePlatform.
using System;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7,
        IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, WP8Player = 20
    }

    public static class Application
    {
        static string dataPathValue, persistentPathValue;

        /// <summary>
        /// This is a fixed value that a test can assign; Unity reports the platform the player
        /// actually runs on.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static int targetFrameRate = 30;
        public static bool isPlaying = true;
        /// <summary>
        /// This is fixed; Unity takes it from the project's player settings.
        /// </summary>
        public static string version = "1.0";
        // Set by Quit; the host reads it and stops.
        public static bool quitRequested;

        // The Assets folder found walking up from the current directory, else from the program's folder.
        public static string dataPath
        {
            get { return dataPathValue ?? (dataPathValue = FindAssets(Directory.GetCurrentDirectory()) ?? FindAssets(AppContext.BaseDirectory) ?? Path.Combine(Directory.GetCurrentDirectory(), "Assets")); }
            set { dataPathValue = value; }
        }

        public static string persistentDataPath
        {
            get
            {
                if (persistentPathValue == null) persistentPathValue = Path.Combine(Path.GetTempPath(), "GamePersistent");
                Directory.CreateDirectory(persistentPathValue);
                return persistentPathValue;
            }
            set { persistentPathValue = value; }
        }

        public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }

        static string FindAssets(string dir)
        {
            for (DirectoryInfo d = new DirectoryInfo(dir); d != null; d = d.Parent)
            {
                string p = Path.Combine(d.FullName, "Assets");
                if (Directory.Exists(p)) return p;
            }
            return null;
        }

        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

        public static void Quit()
        {
            quitRequested = true;
            Debug.Log("Application.Quit");
        }

        // No screen here: writes a blank image of the screen's size.
        public static void CaptureScreenshot(string filename)
        {
            File.WriteAllBytes(Path.Combine(persistentDataPath, filename), new Texture2D(Screen.width, Screen.height).EncodeToPNG());
        }

        public static AsyncOperation LoadLevelAsync(string name) { return SceneManager.LoadSceneAsync(name); }
        public static string loadedLevelName { get { return SceneManager.GetActiveScene().name; } }
    }
}
