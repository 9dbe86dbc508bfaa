// The tests play example/'s scene as the program does: commands in, the scripts' state and log out.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
	readonly StringWriter log = new StringWriter();

	protected GameTest() : this(960, 640) { }

	protected GameTest(int width, int height)
	{
		// Prefs left by another test would otherwise change what the scene loads.
		PlayerPrefs.DeleteAll();
		// Console output becomes the Log the tests read.
		Console.SetOut(log);
		Scene.Load(width, height);
	}

	protected void Run(params string[] commands) { foreach (string c in commands) Commands.Run(c); }
	protected string Log { get { return log.ToString(); } }
	protected static GameObject Get(string name) { return Scene.Get(name); }
	protected static T Script<T>(string name) where T : Component { return Get(name).GetComponent(typeof(T)) as T; }
	protected static PlayMakerFSM Fsm(string name) { return Script<PlayMakerFSM>(name); }
	protected static string Material(string name, int index = 0) { return Get(name).renderer.materials[index].name; }

	// the shop's six score digits, as read left to right
	protected static string ScoreDigits()
	{
		string shown = string.Empty;
		// Digit5 is the leftmost digit, and each digit's value follows the first five characters
		// of its material name.
		for (int i = 5; i >= 0; i--) shown += Material("Digit" + i).Substring(5);
		return shown;
	}

	// a vehicle of the pool, brought on the road as the SpawnManager graph does
	protected void Drive(string vehicle, float x, float z, float speed)
	{
		// The wait lets the activated vehicle's scripts start before the position and speed are
		// overwritten.
		Run("active " + vehicle + " true", "wait 0.02");
		Get(vehicle).transform.position = new Vector3(x, 0.4561939f, z);
		Script<SpeedControll>(vehicle).SetSpeed(speed);
	}
}
