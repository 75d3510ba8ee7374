/*
 * Declares a serializable enum of four game states: main, info, paused and end.
 */
using UnityEngine;

[System.Serializable]
public enum GameStates
{
	MAIN, INFO, PAUSED, END
}
