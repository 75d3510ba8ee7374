/*
 * Checks that the controller choice follows the connected joysticks and the platform, and that
 * plugging a gamepad in or out during a round swaps the axis and button bindings of both the menu
 * camera and player movement.
 */
using UnityEngine;
using Xunit;

public class ControlTests : GameTest
{
	[Fact]
	public void ControllerFollowsTheJoysticksAndThePlatform()
	{
		// A single empty joystick name counts as no controller (0); adding a named second one
		// gives 2, and the same joysticks on macOS give 1.
		Engine.SetJoysticks("");
		ControlManager.checkController();
		Assert.Equal(0, ControlManager.currController);
		Engine.SetJoysticks("", "Gamepad");
		ControlManager.checkController();
		Assert.Equal(2, ControlManager.currController);
		Application.platform = RuntimePlatform.OSXPlayer;
		ControlManager.checkController();
		Assert.Equal(1, ControlManager.currController);
	}

	[Fact]
	public void GamepadPluggedInMidRoundSwitchesTheBindingsAndBack()
	{
		Run("load House0", "enter Feet Floor", "frames 2", "joystick Gamepad", "frames 1");
		UICamera menu = Get<UICamera>("HUD Camera");
		Assert.Equal("PadVertical", menu.verticalAxisName);
		Assert.Equal(KeyCode.JoystickButton0, menu.submitKey1);
		Run("axis PadVertical 1", "axis PadTriggers 0.6", "frames 1");
		Assert.Equal(States.WALKING, Player.currState);
		Assert.True(Get<MeshRenderer>("Paw").enabled);

		Run("axis PadVertical 0", "axis PadTriggers 0", "joystick", "frames 1", "axis Vertical 1", "frames 1");
		Assert.Equal("Vertical", menu.verticalAxisName);
		Assert.Equal(KeyCode.Return, menu.submitKey1);
		Assert.Equal(4, Player.rigidbody.velocity.z, 3);
	}
}
