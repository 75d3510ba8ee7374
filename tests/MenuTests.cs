/*
 * Drives the pause menu, its options panel and the end-of-round buttons by sending messages to
 * named objects, then checks the time scale, which panels are up, the cursor lock, the loaded
 * level and the GUI state.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void PauseStopsTimeAndResumesFromStartOrResume()
	{
		// Pausing sets timeScale to 0, hides the HUD, shows the pause buttons without the options
		// panel and frees the cursor; a second press undoes all of it.
		Run("load House0", "frames 1", "down Pause", "frames 1", "up Pause");
		Assert.Equal(0f, Time.timeScale);
		Assert.False(Up("MainHUD"));
		Assert.True(Up("PauseButtons"));
		Assert.False(Up("OptionsPanel"));
		Assert.False(Screen.lockCursor);
		Run("down Pause", "frames 1", "up Pause");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Up("MainHUD"));
		Assert.False(Up("PauseMenu"));
		Assert.True(Screen.lockCursor);

		Run("down Pause", "frames 1", "up Pause", "send OptionsButton OnClick");
		Assert.False(Up("PauseButtons"));
		Assert.True(Up("OptionsPanel"));
		Run("send SaveButton OnClick");
		Assert.True(Up("PauseButtons"));
		Run("send OptionsButton OnClick", "send BackButton OnClick");
		Assert.False(Up("OptionsPanel"));
		Run("send ResumeButton OnClick");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Up("MainHUD"));
		Assert.False(Up("PauseMenu"));
	}

	[Fact]
	public void RestartAndReplayReloadTheRoundsRoom()
	{
		Play("Bedroom");
		// The pillow scored before Restart must not carry over: the score label is back to 0/2 in
		// the same room.
		Run("hit Pillow Floor", "down Pause", "frames 1", "send RestartButton OnClick", "frames 1");
		Assert.Equal("0/2", Label("ScoreLabel"));
		Assert.Equal("Bedroom", LevelManager.currRoom.roomName);
		Run("hit Pillow Floor", "hit Sock Floor", "frames 362");
		// currRoom is overwritten before Replay, yet Bedroom comes back, so Replay takes its room
		// from the round it ends.
		LevelManager.currRoom = Scenes.House0.rooms[0];
		Run("send ReplayButton OnClick", "frames 1");
		Assert.Equal("Bedroom", LevelManager.currRoom.roomName);
		Assert.False(Up("EndGameScreen"));
		Assert.Equal("0/2", Label("ScoreLabel"));
	}

	[Fact]
	public void QuitContinueAndTheOtherButtonsLeaveTheRound()
	{
		Run("load House0", "frames 1", "down Pause", "frames 1", "send QuitButton OnClick");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(LevelManager.GUIStates.LEVELSELECT, LevelManager.currGUIState);
		Play("Bedroom");
		Run("hit Pillow Floor", "hit Sock Floor", "frames 362");
		Assert.Contains("Open URL: http://www.game.example/", Run("send KickstarterButton OnClick"));
		// The state is set back to MAIN here so that the LEVELSELECT asserted below can only come
		// from Continue.
		LevelManager.currGUIState = LevelManager.GUIStates.MAIN;
		Run("send ContinueButton OnClick");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(LevelManager.GUIStates.LEVELSELECT, LevelManager.currGUIState);
		Run("load House0", "send RoomManager CinematicClicked");
		Assert.Equal(2, Application.loadedLevel);
		Run("load House0");
		Assert.Contains("Loaded level House0", Run("send RoomManager TestSceneClicked"));
	}
}
