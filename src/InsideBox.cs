/*
 * Tracks whether a collider tagged "Player" is currently inside this object's trigger volume,
 * setting catInBox on entry and clearing it on exit.
 */
using UnityEngine;

[System.Serializable]
public class InsideBox : MonoBehaviour
{
	public bool catInBox = false;

	public InsideBox()
	{
	}

	public void Start()
	{

	}

	public void Update()
	{
	
	}
	
	public void OnTriggerEnter(Collider collider) {
		if (collider.tag == "Player") {
			Debug.Log("Cat entered box");
			catInBox = true;
		}
	}
	
	public void OnTriggerExit(Collider collider) {
		if (collider.tag == "Player") {
			Debug.Log("Cat left box");
			catInBox = false;
		}
	}

}
