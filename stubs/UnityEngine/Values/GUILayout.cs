// Stand-in for the Unity engine: GUILayout (immediate-mode GUI with no screen).
namespace UnityEngine
{
    public static class GUILayout
    {
        public static void Label(string text) { }
        public static bool Button(string text) { return false; }
        public static void BeginHorizontal() { }
        public static void EndHorizontal() { }
    }
}
