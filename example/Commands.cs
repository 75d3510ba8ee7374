// The host's typed commands, one a line: frames, input, contacts, messages, level loads, the level
// select that stands in for the main menu, and what the screen and an inspector would show.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Console = System.Console;

/// <summary>
/// Commands are chosen by name and argument count together, so a known name with the wrong number
/// of arguments reports an unknown command, and extra words are never ignored.
/// </summary>
public static class Commands
{
	static readonly string[] Panels = { "MainHUD", "TimerUI", "ProgressBar", "WinSprites", "PauseMenu", "PauseButtons", "OptionsPanel", "EndGameScreen", "PreEndGame" };

	/// <summary>Runs one command; a name with spaces goes in double quotes.</summary>
	public static void Run(string line)
	{
		// Each match is either a double-quoted run, kept without its quotes, or a run of non-space
		// characters: show "HUD Camera" gives show and HUD Camera. An unclosed quote is not
		// matched as a quoted run, so it stays inside a plain word.
		List<string> words = Regex.Matches(line, "\"([^\"]*)\"|\\S+").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToList();
		if (words.Count == 0) return;
		GameObject a, b;
		// The key is the command name, a slash and the number of arguments, so axis Horizontal 1
		// gives axis/2.
		switch (words[0] + "/" + (words.Count - 1))
		{
			case "frames/1":
				int count;
				// A failed parse leaves count at 0, so after the message the loop runs no frames;
				// a negative number likewise runs none.
				if (!int.TryParse(words[1], out count)) Console.WriteLine("Not a number: " + words[1]);
				for (int i = 0; i < count; i++) Engine.Frame();
				break;
			case "axis/2":
				float value;
				if (float.TryParse(words[2], out value)) Engine.SetAxis(words[1], value);
				else Console.WriteLine("Not a number: " + words[2]);
				break;
			case "down/1": Engine.Press(words[1]); break;
			case "up/1": Engine.Release(words[1]); break;
			case "joystick/1": Engine.SetJoysticks(words[1]); break;
			// With no names there is no gamepad, and ControlManager.checkController then picks
			// controller 0.
			case "joystick/0": Engine.SetJoysticks(); break;
			// The && stops at the first name not found, so only that name is reported and no
			// contact is made.
			case "enter/2": if (Find(words[1], out a) && Find(words[2], out b)) Engine.Enter(a, b); break;
			case "exit/2": if (Find(words[1], out a) && Find(words[2], out b)) Engine.Exit(a, b); break;
			case "hit/2": if (Find(words[1], out a) && Find(words[2], out b)) Engine.Hit(a, b); break;
			case "send/2": if (Find(words[1], out a)) a.SendMessage(words[2]); break;
			case "load/1": Application.LoadLevel(words[1]); break;
			case "play/1": Play(words[1], false); break;
			case "trial/1": Play(words[1], true); break;
			case "show/0": Show(); break;
			case "show/1": Inspect(words[1]); break;
			default: Console.WriteLine("Unknown command: " + line); break;
		}
	}

	static bool Find(string name, out GameObject found)
	{
		found = GameObject.Find(name);
		if (found == null) Console.WriteLine("No active object " + name);
		return found != null;
	}

	/// <summary>
	/// This is the house picked by an earlier play or trial, else the first house of the LevelSpec
	/// that the MainMenu level builds, else null when neither exists.
	/// </summary>
	static House CurrentHouse()
	{
		return LevelManager.currHouse ?? (LevelSpec.instance != null ? LevelSpec.instance.levels[0] : null);
	}

	/// <summary>The level select: sets the room and mode as the main menu would and loads the house's scene.</summary>
	static void Play(string roomName, bool trial)
	{
		House house = CurrentHouse();
		int index = house == null ? -1 : house.roomIndex(roomName);
		if (index < 0)
		{
			Console.WriteLine(house == null ? "No house yet: load MainMenu" : "No room " + roomName);
			return;
		}
		Room room = house.rooms[index];
		// A play needs the room unlocked, and a trial needs its time trial unlocked, which
		// MakeHouse leaves off for every room.
		if (trial ? !room.timeTrialUnlocked : !room.unlocked)
		{
			Console.WriteLine((trial ? "The time trial of " : "") + roomName + " is locked");
			return;
		}
		GameMode mode = room.gameMode;
		if (trial)
		{
			// TimeTrial runs on a copy, so whatever it changes leaves the room's own GameMode as
			// it was for later plays.
			mode = (GameMode)Object.Instantiate(mode);
			mode.TimeTrial();
		}
		LevelManager.currHouse = house;
		LevelManager.currRoom = LevelManager.lastRoom = room;
		LevelManager.currGameMode = LevelManager.lastGameMode = mode;
		LevelManager.mainMenuLaunched = true;
		// house.houseScene must name a level added through Engine.AddLevel, or the load only
		// prints that it couldn't be loaded.
		Application.LoadLevel(house.houseScene);
	}

	/// <summary>What the screen shows.</summary>
	static void Show()
	{
		House house = CurrentHouse();
		// The room list shows only on level 0, which is MainMenu because Scenes.Register adds it
		// first.
		if (Application.loadedLevel == 0 && house != null)
			foreach (Room r in house.rooms)
				Console.WriteLine(r.roomName + ": " + r.gameMode.modeName + (r.gameMode.timed ? ", timed" : "") + ", " + (r.unlocked ? "unlocked" : "locked")
					+ ", time trial " + (r.timeTrialUnlocked ? "unlocked" : "locked"));
		foreach (GameObject g in Engine.Objects.Where(g => g.activeInHierarchy))
		{
			UILabel label = g.GetComponent<UILabel>();
			UIProgressBar bar = g.GetComponent<UIProgressBar>();
			if (label != null) Console.WriteLine(g.name + ": " + label.text.Replace("\n", " | "));
			if (bar != null) Console.WriteLine(g.name + ": " + bar.value.ToString("0.00"));
		}
		// Panels print in the array's order, each once, when any active object has that name.
		Console.WriteLine("Panels up: " + string.Join(", ", Panels.Where(p => Engine.Objects.Any(g => g.name == p && g.activeInHierarchy))));
		Console.WriteLine("Time scale: " + Time.timeScale + ", cursor " + (Screen.lockCursor ? "locked" : "free"));
	}

	/// <summary>What an inspector shows of an object, active or not.</summary>
	static void Inspect(string name)
	{
		// Unlike Find, this also searches inactive objects, and it takes the first one with the
		// name.
		GameObject g = Engine.Objects.FirstOrDefault(o => o.name == name);
		if (g == null)
		{
			Console.WriteLine("No object " + name);
			return;
		}
		Console.WriteLine(g.name + ": " + (g.activeInHierarchy ? "active" : "inactive") + ", position " + g.transform.position + ", rotation " + g.transform.eulerAngles);
		Rigidbody body = g.GetComponent<Rigidbody>();
		Renderer renderer = g.GetComponent<Renderer>();
		if (body != null) Console.WriteLine("  velocity " + body.velocity);
		if (renderer != null) Console.WriteLine("  renderer " + (renderer.enabled ? "on" : "off"));
		// Scripts on children are filtered out, leaving only the object's own.
		foreach (Component script in g.GetComponentsInChildren(typeof(MonoBehaviour)).Where(c => c.gameObject == g))
		{
			Console.WriteLine("  " + script.GetType().Name);
			foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				Console.WriteLine("    " + f.Name + " = " + Format(f.GetValue(script)));
		}
	}

	static string Format(object value)
	{
		Object o = value as Object;
		// An Object that tests false, as a destroyed one does, prints None, like an empty slot.
		if (value == null || (o != null && !o)) return "None";
		if (o != null) return o.name;
		// A LayerMask prints as its bit value: the raycast mask 1 | 1 << 10 | 1 << 11 from Scenes
		// prints mask 3073.
		if (value is LayerMask) return "mask " + ((LayerMask)value).value;
		// A serializable class that is not a collection prints its public fields, and each field's
		// value goes through Format again.
		if (value.GetType().IsDefined(typeof(System.SerializableAttribute), false) && value.GetType().IsClass && !(value is IEnumerable))
			return "{" + string.Join(", ", value.GetType().GetFields().Select(f => f.Name + " = " + Format(f.GetValue(value)))) + "}";
		// Strings are left out here because they are enumerable by character; a List<string> of
		// Bedding and Clothing prints [Bedding, Clothing].
		if (value is IEnumerable && !(value is string)) return "[" + string.Join(", ", ((IEnumerable)value).Cast<object>().Select(Format)) + "]";
		return value.ToString();
	}
}
