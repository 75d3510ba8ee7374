using UnityEngine;

/// <summary>
/// The input bindings of each controller, static so that scripts can read them in their field
/// initialisers before any scene loads. Controller 0 is the keyboard and mouse, 1 a gamepad on macOS
/// and 2 a gamepad elsewhere.
/// </summary>
public static class ControlManager {

	public class Controls {
		public string start, vert, horiz, sprint, jump, crouch, swat1, swat2, swat3, lookX, lookY;
		public KeyCode submit;
	}

	public static int currController = 0;

	// Controller 1's triggers are two axes that rest at -1; controller 2's share one axis that rests
	// at 0, the left trigger pushing it up and the right one down.
	public static Controls[] controlList = new Controls[] {
		new Controls { start = "Pause", vert = "Vertical", horiz = "Horizontal", sprint = "Sprint", jump = "Jump", crouch = "Crouch",
			swat1 = "SwatLeft", swat2 = "SwatRight", swat3 = "Poke", lookX = "Mouse X", lookY = "Mouse Y", submit = KeyCode.Return },
		new Controls { start = "MacStart", vert = "MacVertical", horiz = "MacHorizontal", sprint = "MacSprint", jump = "MacJump", crouch = "MacCrouch",
			swat1 = "MacLeftTrigger", swat2 = "MacRightTrigger", swat3 = "MacPoke", lookX = "MacLookX", lookY = "MacLookY", submit = KeyCode.JoystickButton16 },
		new Controls { start = "PadStart", vert = "PadVertical", horiz = "PadHorizontal", sprint = "PadSprint", jump = "PadJump", crouch = "PadCrouch",
			swat1 = "PadTriggers", swat2 = "PadTriggers", swat3 = "PadPoke", lookX = "PadLookX", lookY = "PadLookY", submit = KeyCode.JoystickButton0 }
	};

	/// <summary>
	/// Picks the keyboard and mouse while no gamepad is plugged in (the engine keeps an empty name
	/// for one pulled out), else the gamepad of this platform.
	/// </summary>
	public static void checkController() {
		currController = 0;
		foreach (string joystick in Input.GetJoystickNames()) {
			if (joystick != "")
				currController = (Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor) ? 1 : 2;
		}
	}
}
