// Stand-in for the Unity engine: the immediate-mode GUI (GUI, GUIStyle). Nothing is drawn here;
// a GUI button is never clicked (Button answers false).
namespace UnityEngine
{
    public class GUIStyle
    {
        public GUIStyle() { }

        /// <summary>A style named in the skin, as the engine lets a string stand for a style.</summary>
        public static implicit operator GUIStyle(string str) => new GUIStyle();
    }

    public class GUI
    {
        public static bool Button(Rect position, string text, GUIStyle style) => false;
        public static void DrawTexture(Rect position, Texture image) { }
    }
}
