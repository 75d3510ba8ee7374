/*
 * Plays whole rounds through the shared GameTest command runner and checks the HUD labels, score,
 * timer, end screen and unlocks that result. Play opens a room in its mission mode, and the tests
 * assert on the state it leaves. Run sends scripted hits and frame steps, and it returns the text
 * output that some checks search. The Kitchen round is timed and combo-scored against 500 points.
 * Bedroom, Office and Attic count only their mission targets. House0 opened directly starts in the
 * Litterbox room.
 */
using UnityEngine;
using Xunit;

public class RoundTests : GameTest
{
	/// <summary>The nine things of a Kitchen round hit the floor at once: 340 points, and the combo reaches x2.</summary>
	static void KnockEveryKitchenRoundThing()
	{
		// The two-word name is quoted so that it stays one argument.
		foreach (string thing in new[] { "Yarn", "Book", "\"Alarm Clock\"", "Mug", "Plate", "Toaster", "Pillow", "Lamp", "Sock" })
			Run("hit " + thing + " Floor");
	}

	[Fact]
	public void House0OpenedDirectlySetsUpTheLitterboxRound()
	{
		Run("load House0", "frames 1");
		Assert.Equal("Litterbox", LevelManager.currRoom.roomName);
		Assert.True(Up("Litterbox"));
		Assert.False(Up("Kitchen"));
		Assert.True(Get<Rigidbody>("DoorHinged").isKinematic);
		Assert.Equal(Obj("Spawn1").transform.position, Player.transform.position);
		Assert.True(Up("MainHUD"));
		Assert.False(Up("PauseMenu"));
		Assert.False(Up("EndGameScreen"));
		Assert.False(Up("TimerUI"));
		Assert.Equal("0", Label("ScoreLabel"));
	}

	[Fact]
	public void LevelSelectShowsTheScoreAndTimerOfTheRoomsMode()
	{
		Play("Kitchen");
		Assert.Equal("0\n/500", Label("ScoreLabel"));
		Assert.Equal("Time: 00:59.98", Label("TimerLabel"));
		Assert.Equal(Obj("Spawn2").transform.position, Player.transform.position);
		Play("Bedroom");
		Assert.Equal("0/2", Label("ScoreLabel"));
		Assert.False(Up("TimerUI"));
	}

	[Fact]
	public void LitterboxCountsEachThingOnTheFloorOnce()
	{
		// The second Book hit adds nothing, so two distinct things give 2.
		Run("load House0", "frames 1", "hit Book Floor", "hit Book Floor", "hit Yarn Floor");
		Assert.Equal("2", Label("ScoreLabel"));
	}

	[Fact]
	public void ComboKittenPaysOutHeightPointsWithTheComboMultiplier()
	{
		Play("Kitchen");
		Run("hit \"Alarm Clock\" Floor", "frames 1");
		Assert.Equal("Alarm Clock: 60\n", Label("TickerLabel"));
		// The score reaches the label only after 32 frames in all, and then the ticker shows the
		// sum and the multiplier.
		Run("frames 31");
		Assert.Equal("60\n/500", Label("ScoreLabel"));
		// A single thing leaves the multiplier at 1.
		Assert.Contains("60 x 1\n= 60\n", Label("TickerLabel"));
		// 60 of the 500 goal gives 0.12, compared to four decimal places.
		Assert.Equal(0.12f, Get<UIProgressBar>("ProgressBar").value, 4);

		Play("Kitchen");
		KnockEveryKitchenRoundThing();
		Assert.Equal("COMBO! x2", Label("ComboLabel"));
		// 340 points times the x2 combo gives 680, which is past the 500 goal.
		Run("frames 32");
		Assert.Equal("680\n/500", Label("ScoreLabel"));
		Assert.Contains("340 x 2\n= 680\n", Label("TickerLabel"));
	}

	[Fact]
	public void PickyKittyCountsOnlyTheMissionsTargets()
	{
		Play("Bedroom");
		Run("hit Lamp Floor", "hit Pillow Floor", "frames 1");
		Assert.Equal("1/2", Label("ScoreLabel"));
		// One of two targets gives a half-full bar.
		Assert.Equal(0.5f, Get<UIProgressBar>("ProgressBar").value);
		Play("Office");
		Run("hit Yarn Floor", "hit Book Floor", "frames 1");
		Assert.Equal("1/2", Label("ScoreLabel"));
		Play("Attic");
		// In the Attic both Puzzle and Mug are targets, which gives 2 of 3.
		Run("hit Puzzle Floor", "hit Mug Floor", "frames 1");
		Assert.Equal("2/3", Label("ScoreLabel"));
	}

	[Fact]
	public void ReachingTheGoalEndsTheRoundInSlowMotionWithTheHighScore()
	{
		// A timed round keeps the HUD, and with it the win sprite, up after the goal.
		Play("Kitchen");
		KnockEveryKitchenRoundThing();
		Run("frames 32");
		Assert.True(Up("WinSprites"));
		Play("Bedroom");
		string output = Run("hit Pillow Floor", "hit Sock Floor", "frames 1");
		Assert.Contains("Sound: Win", output);
		// The goal drops time to quarter speed. After the slow-motion frames it stops at 0 and the
		// end screen shows.
		Assert.Equal(0.25f, Time.timeScale);
		Assert.False(Up("MainHUD"));
		Run("frames 361");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("Pawesome mess!", Label("EndGameLabel"));
		Assert.Equal("Things toppled: 2/2", Label("TallyLabel"));
		Assert.Equal("New High Score!", Label("HighScoreLabel"));

		// A replay that ties the stored score of 2 is not a new high score, so the label shows the
		// kept score.
		Run("send ReplayButton OnClick", "frames 1", "hit Pillow Floor", "hit Sock Floor", "frames 362");
		Assert.Equal("High Score: 2", Label("HighScoreLabel"));
	}

	[Fact]
	public void CountdownEndsTheRoundAtZero()
	{
		Play("Kitchen");
		Run("frames 3600");
		Assert.Equal("Time: 00:00.00", Label("TimerLabel"));
		Run("frames 361");
		Assert.Equal("Moar mess! Try again!", Label("EndGameLabel"));
		Assert.Equal("Score: 0", Label("TallyLabel"));
	}

	[Fact]
	public void TimeTrialEndsOnceAtItsGoalAndKeepsTheBestTime()
	{
		Play("Bedroom", true);
		Run("frames 29", "hit Pillow Floor", "hit Sock Floor", "frames 1");
		// A time trial switches to END on the same frame that the goal is reached.
		Assert.Equal(GameStates.END, Get<RoomManager>("RoomManager").currGameState);
		Run("frames 400");
		string time = Label("TallyLabel");
		Assert.Equal("Time: 00:00.52", time);
		Assert.Equal("New High Score!", Label("HighScoreLabel"));
		// The tally is frozen after the end, so later frames leave the time unchanged.
		Run("frames 10");
		Assert.Equal(time, Label("TallyLabel"));

		// This run waits 60 frames before scoring, so it is slower, and the 00:00.52 best is kept.
		Run("send ReplayButton OnClick", "frames 60", "hit Pillow Floor", "hit Sock Floor", "frames 400");
		Assert.Equal("Best Time: 00:00.52", Label("HighScoreLabel"));
	}

	[Fact]
	public void WinningARoomUnlocksTheNextAndLosingUnlocksNothing()
	{
		Run("load MainMenu");
		Assert.Contains("Bedroom is locked", Run("play Bedroom"));
		// 3961 frames is the 3600-frame countdown plus the 361 frames of the ending.
		Run("play Kitchen", "frames 3961");
		// Index 2 is Bedroom, which stays locked after a lost Kitchen round.
		Assert.False(Scenes.House0.rooms[2].unlocked);
		Run("send ContinueButton OnClick", "play Kitchen", "frames 1");
		KnockEveryKitchenRoundThing();
		Run("frames 3961");
		Assert.Equal("Pawesome mess!", Label("EndGameLabel"));
		Run("send ContinueButton OnClick", "play Bedroom", "frames 1");
		Assert.Equal("Bedroom", LevelManager.currRoom.roomName);
		Assert.Equal("0/2", Label("ScoreLabel"));
	}
}
