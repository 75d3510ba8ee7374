/*
 * Plays the player through scripted input and contacts: walking, jumping and landing, held and
 * toggled crouching, mouse look with its saved settings, the paw's swats and poke, and how things
 * in a room react to the paw and to falling. Each check reads speeds, angles, states and renderers
 * after a counted number of frames.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
	[Fact]
	public void PlayerWalksStopsJumpsAndLands()
	{
		Run("load House0", "frames 1");
		// Just after loading, the Feet touch nothing, so the player starts in JUMPING until the
		// Feet enter the Floor.
		Assert.Equal(States.JUMPING, Player.currState);
		Run("enter Feet Floor", "frames 1");
		Assert.Equal(States.STANDING, Player.currState);
		Run("axis Vertical 1", "frames 2");
		Assert.Equal(States.WALKING, Player.currState);
		Assert.Equal(4, Player.rigidbody.velocity.z, 3);
		Run("axis Vertical 0", "frames 2");
		Assert.Equal(States.STANDING, Player.currState);
		Assert.Equal(0, Player.rigidbody.velocity.z, 3);

		float fall = Player.rigidbody.velocity.y;
		Assert.Contains("Sound: Jump", Run("down Jump", "frames 1", "up Jump"));
		Assert.Equal(States.JUMPING, Player.currState);
		// The expected y speed is the speed before the jump, less 1/6 over the one frame, plus √40
		// ≈ 6.325.
		Assert.Equal(fall - 1 / 6f + Mathf.Sqrt(40), Player.rigidbody.velocity.y, 3);
		Run("exit Feet Floor", "frames 1", "enter Feet Floor", "frames 1");
		Assert.Equal(States.STANDING, Player.currState);
	}

	[Fact]
	public void CrouchIsHeldOrToggledWalksLeapsAndStaysUnderACeiling()
	{
		Run("load House0", "enter Feet Floor", "frames 2", "down Crouch", "frames 2");
		Assert.Equal(States.CROUCHING, Player.currState);
		Assert.Equal(0.5f, Player.GetComponent<CapsuleCollider>().height);
		Run("axis Vertical 1", "frames 2");
		Assert.Equal(States.CROUCHWALKING, Player.currState);
		Assert.Equal(2, Player.rigidbody.velocity.z, 3);
		Run("axis Vertical 0", "frames 70", "down Jump", "frames 1", "up Jump", "up Crouch");
		Assert.Equal(States.JUMPING, Player.currState);
		// 1.25 · √120 ≈ 13.693, the forward speed of the leap after staying crouched for 70
		// frames.
		Assert.Equal(1.25f * Mathf.Sqrt(120), Player.rigidbody.velocity.z, 2);

		// At this spot, releasing Crouch leaves the player crouching; moved to the origin, it
		// stands again within two frames and the capsule is back to height 1.
		Player.transform.position = new Vector3(2, 0.5f, -1.5f);
		Run("exit Feet Floor", "frames 1", "enter Feet Floor", "frames 1", "down Crouch", "frames 2", "up Crouch", "frames 2");
		Assert.Equal(States.CROUCHING, Player.currState);
		Player.transform.position = new Vector3(0, 0.5f, 0);
		Run("frames 2");
		Assert.Equal(States.STANDING, Player.currState);
		Assert.Equal(1f, Player.GetComponent<CapsuleCollider>().height);

		// With a gamepad the crouch button toggles: one press and release crouches, and the next
		// press stands.
		Run("joystick Gamepad", "down PadCrouch", "frames 1", "up PadCrouch", "frames 2");
		Assert.Equal(States.CROUCHING, Player.currState);
		Run("down PadCrouch", "frames 1");
		Assert.Equal(States.STANDING, Player.currState);
	}

	[Fact]
	public void MouseLookTurnsTheBodyAndPitchesTheCameraWithTheSettings()
	{
		PlayerPrefs.SetInt("FOV", 75);
		Run("load House0", "frames 1", "axis \"Mouse X\" 1", "frames 1", "axis \"Mouse X\" 0");
		// One frame at Mouse X 1 turns the body by 1 degree while the camera keeps a local yaw of
		// 0.
		Assert.Equal(1, Player.transform.eulerAngles.y, 3);
		Assert.Equal(0, Obj("FPSCamera").transform.localEulerAngles.y, 3);
		Run("axis \"Mouse Y\" 100", "frames 5");
		// 270 is a pitch of −90; with no further input it holds there for 40 frames, and with
		// InvertY the same input stops at 90 instead.
		Assert.Equal(270, Obj("FPSCamera").transform.localEulerAngles.x, 3);
		Run("axis \"Mouse Y\" 0", "frames 40");
		Assert.Equal(270, Obj("FPSCamera").transform.localEulerAngles.x, 3);
		Assert.Equal(75, Get<Camera>("FPSCamera").fieldOfView);
		Assert.Equal(75, Get<Camera>("PawCamera").fieldOfView);

		PlayerPrefs.SetInt("InvertY", 1);
		PlayerPrefs.SetInt("FOV", 90);
		Run("send FPSCamera updateSettings", "axis \"Mouse Y\" 100", "frames 5", "axis \"Mouse Y\" 0", "frames 40");
		Assert.Equal(90, Obj("FPSCamera").transform.localEulerAngles.x, 3);
		Assert.Equal(90, Get<Camera>("FPSCamera").fieldOfView);

		Run("load House0Cinematic", "axis \"Mouse X\" 1", "frames 2");
		Assert.Equal(3, Obj("CinematicCamera").transform.localEulerAngles.y, 3);
		// One frame counted means no smoothing, and the pitch stops at maximumY.
		Run("load House0Cinematic");
		Get<SmoothMouseLook>("CinematicCamera").frameCounterX = 1;
		Run("axis \"Mouse X\" 1", "axis \"Mouse Y\" 100", "frames 40");
		Assert.Equal(80, Obj("CinematicCamera").transform.localEulerAngles.y, 3);
		Assert.Equal(300, Obj("CinematicCamera").transform.localEulerAngles.x, 3);
	}

	[Fact]
	public void PawSwatsBothWaysPokesAndPushesOnlyWhileOut()
	{
		// Before any swat the paw is hidden, and touching the Book neither plays a sound nor moves
		// it.
		Assert.DoesNotContain("PawHit", Run("load House0", "frames 1", "enter Paw Book", "frames 1"));
		Assert.False(Get<MeshRenderer>("Paw").enabled);
		Assert.Equal(Vector3.zero, Get<Rigidbody>("Book").velocity);

		Run("exit Paw Book", "down SwatLeft", "frames 1", "up SwatLeft");
		Transform paw = Obj("Paw").transform;
		Assert.Equal(10, paw.localEulerAngles.y, 3);
		Assert.True(Get<MeshRenderer>("PawOutline").enabled);
		Assert.Equal("LeftPaw", Get<MeshFilter>("Paw").mesh.name);
		Run("enter Paw \"Alarm Clock\"");
		// 2 · (6.316 + 3.684 · 0.5) = 2 · 8.158 = 16.316 along x.
		Assert.Equal(2 * (6.316f + 3.684f * 0.5f), Get<Rigidbody>("Alarm Clock").velocity.x, 3);
		// After 26 frames the left swat has swung from 10 to 90 degrees and the paw is hidden
		// again; the right swat starts from the other side, at 170.
		Run("frames 26");
		Assert.Equal(90, paw.localEulerAngles.y, 3);
		Assert.False(Get<MeshRenderer>("Paw").enabled);

		Run("down SwatRight", "frames 1", "up SwatRight");
		Assert.Equal(170, paw.localEulerAngles.y, 3);
		Run("frames 26");
		Assert.False(Get<MeshRenderer>("Paw").enabled);

		Run("down Poke", "frames 1");
		// 285 is a pitch of −75; the poke starts at z −1, reaches 0.75 while held, and drops back
		// to 0.5, hidden, once released.
		Assert.Equal(285, paw.localEulerAngles.x, 3);
		Assert.Equal(-1, paw.localPosition.z, 3);
		Run("frames 40");
		Assert.Equal(0.75f, paw.localPosition.z, 3);
		Assert.True(Get<MeshRenderer>("Paw").enabled);
		Run("up Poke", "frames 1");
		Assert.Equal(0.5f, paw.localPosition.z, 3);
		Assert.False(Get<MeshRenderer>("Paw").enabled);
	}

	[Fact]
	public void ThingsSoundScoreOnceBreakAndHideBehindWalls()
	{
		Play("Kitchen");
		Assert.False(Get<MeshRenderer>("Pillow").enabled);
		Assert.True(Get<MeshRenderer>("Book").enabled);
		Obj("Wall").SetActive(false);
		Run("frames 1");
		Assert.True(Get<MeshRenderer>("Pillow").enabled);

		Assert.Contains("Sound: PawHit", Run("down SwatRight", "frames 1", "enter Paw Mug"));
		// Two floor hits score the Mug only once in the ticker, leave one crash and one dust
		// effect, remove the Mug and send its two pieces apart along x.
		Assert.Contains("Sound: Thud", Run("hit Mug Floor", "hit Mug Floor", "frames 1"));
		Assert.Equal("Mug: 40\n", Label("TickerLabel"));
		Assert.Single(Engine.Objects, g => g.name == "CrashParticles(Clone)");
		Assert.Single(Engine.Objects, g => g.name == "DustParticles(Clone)");
		Assert.DoesNotContain(Engine.Objects, g => g.name == "Mug");
		Assert.True(Get<Rigidbody>("Piece1").velocity.x < 0 && Get<Rigidbody>("Piece2").velocity.x > 0);
	}
}
