// Stand-in for Unity's immediate-mode GUI (UnityEngine): nothing is drawn; a button is pressed when
// the host clicked its label for this frame and the GUI is enabled.
namespace UnityEngine
{
	public static class GUI
	{
		public delegate void WindowFunction (int id);

		public static bool enabled = true;
		public static GUISkin skin = new GUISkin ();

		public static Rect Window (int id, Rect clientRect, WindowFunction func, string text)
		{
			func (id);
			return clientRect;
		}
	}

	public class GUISkin
	{
		public GUIStyle button = new GUIStyle ();
		public GUIStyle label = new GUIStyle ();
		public GUIStyle toggle = new GUIStyle ();
	}

	public class GUIStyle
	{
		public int fontSize;
	}

	public class GUILayoutOption
	{
	}

	public static class GUILayout
	{
		public static bool Button (string text, params GUILayoutOption[] options) => GUI.enabled && text == Engine.click;

		public static void Label (string text, params GUILayoutOption[] options)
		{
		}

		public static GUILayoutOption Height (float height) => new GUILayoutOption ();
	}
}
