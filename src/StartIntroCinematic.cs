/*
 * Restores normal game time and locks and hides the cursor when the scene starts.
 */
using System;
using UnityEngine;

[Serializable]
public class StartIntroCinematic : MonoBehaviour
{
	public GameObject roomManager;
	public GameObject cat;
	
	public virtual void Start()
	{
		Time.timeScale = 1;
		Screen.lockCursor = true;
		Screen.showCursor = false;
	}
	
	public virtual void Update() {}
}
