/*
 * Exercises single scene behaviours outside of round scoring. These are laser-pointer target
 * order, the sunbathing timer, the cat-only box trigger, the intro cinematic's time and cursor
 * setup, the TestList countdown, the camera raycast and the debug overlay. One test also builds
 * GameMode and House data directly and checks how constructor arguments map to fields. Each test
 * loads its scene through the GameTest runner and then reads component fields or command output.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SceneTests : GameTest
{
	[Fact]
	public void LaserPointerMovesOnOnlyFromItsCurrentTargetAndStaysOnTheLast()
	{
		// Entering LaserTarget2 before the first target is reached leaves the pointer on
		// LaserTarget1.
		Run("load House0", "frames 1", "enter FPSController(Clone) LaserTarget2");
		LaserPointerLook laser = Get<LaserPointerLook>("LaserPointer");
		Assert.Equal("LaserTarget1", laser.currTarget.name);
		Run("enter FPSController(Clone) LaserTarget1", "enter FPSController(Clone) LaserTarget2", "frames 1");
		Assert.Equal("LaserTarget3", laser.currTarget.name);
		// LaserTarget3 is the last target, so reaching it keeps it as the current one.
		Run("enter FPSController(Clone) LaserTarget3", "frames 1");
		Assert.Equal("LaserTarget3", laser.currTarget.name);
	}

	[Fact]
	public void SunbathingTakesThreeSecondsAndTheBoxSeesOnlyTheCat()
	{
		// 170 frames falls short of the three-second threshold, and 190 frames in all crosses it.
		Run("load House0", "frames 1", "enter FPSController(Clone) SunPatch", "frames 170");
		Sunbathing sun = Get<Sunbathing>("SunPatch");
		Assert.False(sun.catSunbathing);
		Assert.Contains("Cat is sunbathing", Run("frames 20"));
		// Leaving the patch restarts the timer, so another 170 frames are again too few.
		Run("exit FPSController(Clone) SunPatch", "enter FPSController(Clone) SunPatch", "frames 170");
		Assert.False(sun.catSunbathing);

		InsideBox box = Get<InsideBox>("CatBox");
		// A non-player object entering the box does not set catInBox.
		Run("enter Book CatBox");
		Assert.False(box.catInBox);
		Run("enter FPSController(Clone) CatBox");
		Assert.True(box.catInBox);
		Run("exit FPSController(Clone) CatBox");
		Assert.False(box.catInBox);
	}

	[Fact]
	public void IntroCinematicStartsTimeAndLocksTheCursor()
	{
		// Time is zeroed first, so the 1 asserted below must come from the cinematic scene.
		Time.timeScale = 0;
		Run("load House0Cinematic", "frames 1");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Screen.lockCursor);
		Assert.False(Screen.showCursor);
	}

	[Fact]
	public void TestListCountsDownRemovesAddsAndPrints()
	{
		Run("load TestList", "frames 1");
		TestList list = Get<TestList>("TestList");
		Assert.Equal(5, list.OMGlist.Count);
		Assert.Equal("String 5", list.OMGlist[4]);
		// One frame of 1/60 s has elapsed from the fifth entry's 25 seconds. The check is to three
		// decimals.
		Assert.Equal(25 - 1 / 60f, list.timeList[4], 3);
		// String 1 runs out within the 300 frames and is removed, which leaves four entries.
		Assert.Contains("Done! Removing String 1", Run("frames 300"));
		Assert.Equal(4, list.OMGlist.Count);
		// Pressing A appends a new entry with a 10-second timer at the end.
		Run("down A", "frames 1");
		Assert.Equal("String A", list.OMGlist[4]);
		Assert.Equal(10, list.timeList[4]);
		Assert.Contains("String A at index 4", Run("send TestList PrintList"));
	}

	[Fact]
	public void PerFrameRaycastSeesWhatIsAheadAndNothingAfterAMiss()
	{
		Run("load House0", "frames 1");
		PerFrameRaycast ray = Get<PerFrameRaycast>("FPSCamera");
		Assert.Equal("Book", ray.GetHitInfo().collider.name);
		// Tilting the camera with Mouse Y aims the ray at nothing. The hit info is then cleared,
		// not left on the Book.
		Run("axis \"Mouse Y\" 10", "frames 5");
		Assert.Null(ray.GetHitInfo().collider);
	}

	[Fact]
	public void LevelDataConstructorsDoorsRoomsAndCopies()
	{
		// The fourth argument fills targetScore for variant 1 and targetNum for variant 2.
		GameMode combo = new GameMode(1, true, 60, 500), picky = new GameMode(2, false, 0, 3);
		Assert.Equal(500, combo.targetScore);
		Assert.Equal(0, combo.targetNum);
		Assert.Equal(3, picky.targetNum);
		Assert.Equal(2, picky.missionVariant);
		List<string> targets = new List<string> { "Book" };
		// The list is stored by reference. A last argument of 0 sets the type list and 1 sets the
		// object list.
		Assert.Same(targets, new GameMode(2, false, 0, targets, 0).targetTypeList);
		Assert.Same(targets, new GameMode(2, false, 0, targets, 1).targetObjList);
		Assert.Throws<System.IndexOutOfRangeException>(() => new GameMode(4));
		// TimeTrial sets both timed flags and resets gameTimer to 0.
		combo.TimeTrial();
		Assert.True(combo.timeTrial && combo.timed);
		Assert.Equal(0, combo.gameTimer);

		House house = Scenes.House0;
		Assert.Equal(new[] { "Door1", "Door2" }, house.doorNames);
		Assert.Equal(2, house.roomIndex("Bedroom"));
		Assert.Equal(-1, house.roomIndex("Cellar"));
		Run("load MainMenu");
		// The loaded LevelSpec holds its own House object, distinct from Scenes.House0 but with
		// the same name.
		Assert.NotSame(house, LevelSpec.instance.levels[0]);
		Assert.Equal("House0", LevelSpec.instance.levels[0].houseName);
	}

	[Fact]
	public void DebugOverlayShowsThePlayersState()
	{
		Run("load House0", "frames 1");
		// The overlay adds no state text while debugMode is off.
		Assert.DoesNotContain("State: ", Run("frames 1"));
		Player.debugMode = true;
		string overlay = Run("frames 1");
		Assert.Contains("State: JUMPING\nPrevState: STANDING\nGrounded: False", overlay);
		Assert.Contains("Collider Height: 1", overlay);
	}
}
