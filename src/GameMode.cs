using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GameMode : ScriptableObject
{
	/// <summary>
	/// Indexed by mode, so mode must be 0 to 3; any other value throws when a constructor looks up
	/// the name.
	/// </summary>
	private string[] modeNameList = new string[] {"Litterbox", "Combo Kitten", "Picky Kitty", "Cat Ops"};
	public int mode;
	public string modeName="";
	public bool timeTrial;

	public bool timed = false;
	public float gameTimer = 120;

	public int targetScore = 100000;

	public int missionVariant;
	public List<string> targetTypeList; //list of types to pick
	public List<string> targetObjList; //list of objs to pick
	public int targetNum; //num of items to pick

	//Simple game mode constructor
	public GameMode (int m)
	{
		this.mode = m;
		modeName = modeNameList[m];
	}

	//Constructor for what should be in the game
	public GameMode (int m, bool t, float timer, int tInt)
	{
		this.mode = m;
		this.modeName = modeNameList[m];
		this.timed = t;
		this.gameTimer = timer;

		// tInt is the score target in mode 1 and the item count in mode 2; other modes ignore it.
		if (m == 1)this.targetScore = tInt;
		else if (m == 2) 
		{
			this.targetNum = tInt;
			this.missionVariant = 2;
		}
	}

	//Constructor for not yet in game goals
	public GameMode (int m, bool t, float timer, List<string> tObj, int mV)
	{
		this.mode = m;
		this.modeName = modeNameList[m];
		this.missionVariant = mV;
		this.timed = t;
		this.gameTimer = timer;

		// missionVariant picks which list tObj fills: 1 for objects, 0 for types.
		if (mV == 1) this.targetObjList = tObj;
		else if (mV == 0) this.targetTypeList = tObj;
	}

	//Constructor for the time Trial (goal is to get as many as possible)
	public GameMode (int m, int tNum)
	{
		this.mode = m;
		this.timed = false;
		this.targetNum = tNum;
	}

	public void TimeTrial () {
		timeTrial = true;
		this.timed = true;
		this.gameTimer = 0;
	}
}
