/*
 * Holds one house's scene, room names, room assets and generated door names, and maps a room name
 * to its index so callers can find the matching Room in the parallel rooms array.
 */
using UnityEngine;

[System.Serializable]
public class House : ScriptableObject
{
	public GameObject houseUIPrefab;
	public string houseName="";
	public string houseScene="";
	public string[] roomNames;
	public Room[] rooms;
	public int doorCount;
	public string[] doorNames;
	public bool houseComplete;

	public House (string name, string scene, string[] rNames, int dCount, Room[] rs) {
		this.houseName = name;
		this.houseScene = scene;
		roomNames = rNames;
		rooms = rs;
		doorCount = dCount;
		doorNames = new string[dCount];
		// Door names are generated as "Door1" to "DoorN", so a doorCount of 3 gives Door1, Door2,
		// Door3.
		for(int i = 0; i < dCount; i++) this.doorNames[i] = "Door" + (i + 1);
	}

	/// <summary>
	/// Linear search that returns the first matching index, or -1 when the name is absent.
	/// </summary>
	public int roomIndex(string roomName) {
		for(int i = 0; i < roomNames.Length; i++) {
			if(roomNames[i] == roomName) return i;
		}
		return -1;
	}
}
