/*
 * Publishes itself as a static instance and swaps its House assets for runtime copies on Awake.
 */
using UnityEngine;

[System.Serializable]
public class LevelSpec : MonoBehaviour
{
	public House[] levels;
	[System.NonSerialized]
	public static LevelSpec instance;

	public LevelSpec(){
	}

	public void Awake() {
		instance = this;
		// Instantiating each asset means runtime edits touch copies, not project assets.
		House[] clones = new House[levels.Length];
		for(int i = 0; i < levels.Length; i++)
			clones[i] = (House)Object.Instantiate(levels[i]);
		levels = clones;
	}
}
