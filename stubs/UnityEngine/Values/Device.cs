// Stand-in for the Unity engine: Screen, SystemInfo, Input and KeyCode (no screen, nothing pressed but the key the host
// presses for one frame).
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        public static float dpi = 160f;
    }

    public static class SystemInfo
    {
        // Stable per machine: a hash of its name.
        public static string deviceUniqueIdentifier
        {
            get { return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant(); }
        }
        public static string deviceModel { get { return Environment.MachineName; } }
        public static string operatingSystem { get { return Environment.OSVersion.VersionString; } }
        public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
    }

    public enum KeyCode { None = 0, Return = 13, Escape = 27, Space = 32, M = 109, V = 118 }

    public static class Input
    {
        // The device key a person presses: the host sets it for one frame.
        public static KeyCode pressed = KeyCode.None;
        public static bool anyKey { get { return pressed != KeyCode.None; } }
        public static int touchCount { get { return 0; } }
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static bool GetKey(KeyCode key) { return key != KeyCode.None && key == pressed; }
        public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && key == pressed; }
        public static bool GetMouseButton(int button) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
    }
}
