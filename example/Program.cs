using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Does the host's part: loads a scene (menu when none is named), then reads commands, one a line,
/// until the end of standard input: frames N, send OBJECT METHOD [ARG], move OBJECT X Y Z,
/// click LABEL, show OBJECT.
/// </summary>
public static class Program
{
	public static void Main (string[] args)
	{
		Scenes.Register ();
		Engine.Load (args.Length > 0 ? args [0] : "menu");
		string line;
		while ((line = Console.ReadLine ()) != null) {
			try {
				Command (line);
			} catch (Exception e) {
				Console.WriteLine (e.GetType ().Name + ": " + e.Message);
			}
		}
	}

	public static void Command (string line)
	{
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length < 2) {
			return;
		}
		if (words [0] == "frames") {
			Engine.Frames (int.Parse (words [1]));
		} else if (words [0] == "click") {
			Engine.Click (string.Join (" ", words.Skip (1)));
		} else if (words [0] == "show") {
			Show (words [1]);
		} else if (GameObject.Find (words [1]) is not GameObject target) {
			Console.WriteLine ("No active object " + words [1]);
		} else if (words [0] == "move") {
			target.transform.position = new Vector3 (Number (words [2]), Number (words [3]), Number (words [4]));
		} else if (words [0] == "send") {
			target.SendMessage (words [2], words.Length > 3 ? Argument (target, words [2], words [3]) : null);
		}
	}

	static float Number (string word) => float.Parse (word, CultureInfo.InvariantCulture);

	/// <summary>A whole number, true or false, the component of the object of that name that the
	/// method takes, or else the text itself.</summary>
	static object Argument (GameObject target, string method, string word)
	{
		if (int.TryParse (word, out int number)) {
			return number;
		}
		if (bool.TryParse (word, out bool flag)) {
			return flag;
		}
		const BindingFlags any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		Type type = target.GetComponents<MonoBehaviour> ().Select (s => s.GetType ().GetMethod (method, any)).First (m => m != null).GetParameters () [0].ParameterType;
		GameObject other = GameObject.Find (word);
		return other != null && typeof (Component).IsAssignableFrom (type) ? other.GetComponent (type) : word;
	}

	static void Show (string name)
	{
		GameObject o = Engine.Objects.FirstOrDefault (g => g.name == name);
		if (o == null) {
			Console.WriteLine ("No object " + name);
			return;
		}
		Console.WriteLine (o.name + (o.activeInHierarchy ? " active" : " inactive") + " at " + o.transform.position + " rotation " + o.transform.rotation.eulerAngles);
		foreach (Component c in o.GetComponents<Component> ()) {
			var fields = c.GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public);
			Console.WriteLine ("  " + c.GetType ().Name + string.Concat (fields.Select (f => " " + f.Name + "=" + Format (f.GetValue (c)))));
		}
	}

	static string Format (object value) => value switch {
		null => "null",
		Component c => c.gameObject.name,
		UnityEngine.Object o => o.name,
		string s => "\"" + s + "\"",
		IEnumerable e => "[" + string.Join (", ", e.Cast<object> ().Select (Format)) + "]",
		_ when value.GetType ().Namespace == null && !value.GetType ().IsEnum =>
			"{" + string.Join (", ", value.GetType ().GetFields ().Select (f => f.Name + "=" + Format (f.GetValue (value)))) + "}",
		_ => Convert.ToString (value, CultureInfo.InvariantCulture)
	};
}
