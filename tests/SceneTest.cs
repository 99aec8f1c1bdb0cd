using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Each test starts a new run: no scene, empty PlayerPrefs, and its own log.</summary>
public abstract class SceneTest
{
	readonly StringWriter log = new StringWriter ();

	protected SceneTest ()
	{
		Scenes.Register ();
		Engine.Reset ();
		Console.SetOut (log);
	}

	/// <summary>Loads the scene as the example does, runs the commands and returns what they logged.</summary>
	protected string Start (string scene, params string[] commands)
	{
		Engine.Load (scene);
		return Run (commands);
	}

	protected string Run (params string[] commands)
	{
		log.GetStringBuilder ().Clear ();
		foreach (string command in commands) {
			Program.Command (command);
		}
		return log.ToString ();
	}

	protected static GameObject Object (string name) => Engine.Objects.First (o => o.name == name);
	protected static T Get<T> (string name) => Object (name).GetComponent<T> ();
	protected static string Label (string name) => Get<Text> (name).text;
	protected static string Sprite (string name, string child = "Image") => Object (name).transform.Find (child).GetComponent<Image> ().sprite.name;

	protected static void Near (float expected, float actual) => Assert.InRange (actual, expected - 0.01f, expected + 0.01f);
}
