/*
 * Describes one room: its game mode, which rooms are active, where the player spawns, whether it
 * is unlocked, and which doors are locked.
 */
using UnityEngine;

[System.Serializable]
public class Room : ScriptableObject
{
	public string roomName = "";
	public string tooltipNodeName = "";
	public GameMode gameMode;
	public bool timeTrialUnlocked = true;
	public string[] activeRooms;
	public string spawnName = "Spawn1";
	public bool unlocked;
	/// <summary>
	/// Lock flags for doors, presumably matched by position to the house's generated door names.
	/// </summary>
	public bool[] doorsLocked;

	public Room (string name, GameMode gm, string[] ar, string spawn, bool unl, bool[] dl)
	{
		this.roomName = name;
		this.gameMode = gm;
		this.activeRooms = ar;
		this.spawnName = spawn;
		this.unlocked = unl;
		this.doorsLocked = dl;
	}
}
