using UnityEngine;

[System.Serializable]
public enum GameStates
{
	/// <summary>
	/// Members take values 0 to 3 in order, so inserting one shifts the later values.
	/// </summary>
	MAIN, INFO, PAUSED, END
}
