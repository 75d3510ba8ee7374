using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test from a clean state and drives the game through the example's commands.</summary>
public abstract class GameTest
{
	protected GameTest()
	{
		Scenes.Register();
		Scenes.House0 = Scenes.MakeHouse();
		PlayerPrefs.DeleteAll();
		Engine.ResetInput();
		Time.timeScale = 1;
		Screen.lockCursor = false;
		Screen.showCursor = true;
		QualitySettings.SetQualityLevel(0);
		Application.platform = RuntimePlatform.LinuxPlayer;
		ControlManager.currController = 0;
		LevelSpec.instance = null;
		LevelManager.currHouse = LevelManager.house0 = null;
		LevelManager.currRoom = LevelManager.lastRoom = null;
		LevelManager.currGameMode = LevelManager.lastGameMode = null;
		LevelManager.mainMenuLaunched = false;
		LevelManager.currGUIState = LevelManager.GUIStates.MAIN;
	}

	/// <summary>Runs the commands and returns what they printed.</summary>
	protected static string Run(params string[] lines)
	{
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try
		{
			foreach (string line in lines) Commands.Run(line);
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	/// <summary>Opens a room from the level select, unlocking it first where the test needs it.</summary>
	protected static string Play(string room, bool trial = false)
	{
		Room r = Scenes.House0.rooms[Scenes.House0.roomIndex(room)];
		r.unlocked = r.timeTrialUnlocked = true;
		return Run("load MainMenu", (trial ? "trial " : "play ") + room, "frames 1");
	}

	protected static GameObject Obj(string name) { return Engine.Objects.First(g => g.name == name); }
	protected static T Get<T>(string name) where T : Component { return Obj(name).GetComponent<T>(); }
	protected static string Label(string name) { return Get<UILabel>(name).text; }
	protected static bool Up(string name) { return Obj(name).activeInHierarchy; }
	protected static RigidbodyFPS Player { get { return Get<RigidbodyFPS>("FPSController(Clone)"); } }
}
