// Stand-in for the Unity engine: the UnityEngine.UI namespace (files import it; Text is its one type here).
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }
}
