/*
 * Holds game-wide state in static fields: the current and previous room and game mode, the
 * selected house, cat, menu screen and spawn object, so scenes can read what an earlier scene
 * chose.
 */
using UnityEngine;

public static class LevelManager {

	[System.NonSerialized]
	public static House currHouse;

	[System.NonSerialized]
	public static Room currRoom;

	[System.NonSerialized]
	public static GameMode currGameMode;

	[System.NonSerialized]
	public static string currVersion = "5.1a";

	[System.NonSerialized]
	public static Room lastRoom;

	[System.NonSerialized]
	public static GameMode lastGameMode;

	[System.NonSerialized]
	public static string currCat = "";

	/// <summary>
	/// The main menu screens; currGUIState starts at MAIN.
	/// </summary>
	[System.Serializable]
	public enum GUIStates {MAIN, LEVELSELECT, OPTIONS, HOWTOPLAY}
	[System.NonSerialized]
	public static GUIStates currGUIState = GUIStates.MAIN;
	
	[System.NonSerialized]
	public static GameObject spawnObj;

	[System.NonSerialized]
	public static House house0;
	
	[System.NonSerialized]
	public static bool mainMenuLaunched = false;

}
