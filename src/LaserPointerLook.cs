/*
 * Turns this object to face one target from a list at a time, and when NextTarget advances the
 * index it eases the aim from the previous target toward the new one before locking on again.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class LaserPointerLook : MonoBehaviour
{
	public List<GameObject> targetList;
	int listInd=0;

	[HideInInspector]
	public GameObject currTarget;
	Vector3 nextPos;
	Vector3 tempPos;
	bool moving=false;


	public LaserPointerLook()
	{

	}

	public void Start () 
	{
		// Start needs at least one entry in targetList, or indexing it throws.
		this.transform.LookAt(targetList[listInd].transform);
		currTarget = targetList[listInd];
	}

	public void Update () 
	{
		if (!moving)
		{
			this.transform.LookAt(targetList[listInd].transform);
		} 
		else 
		{
			// Lerping by 1.5 times deltaTime closes a fraction of the remaining gap each frame, so
			// the aim eases in rather than moving at a fixed speed.
			tempPos = Vector3.Lerp(tempPos, nextPos, 1.5f*Time.deltaTime);
			this.transform.LookAt(tempPos);
		}

		// Once the eased point is within 0.3 units of the target, direct LookAt tracking resumes.
		if (Vector3.Distance(tempPos, targetList[listInd].transform.position) < .3f) moving = false;
	}

	public void NextTarget () {
		// At the last target the call does nothing, so the index stays in range.
		if(listInd < targetList.Count-1)
		{
			listInd++;
			currTarget = targetList[listInd];
			nextPos = targetList[listInd].transform.position;
			tempPos = targetList[listInd-1].transform.position;
			moving = true;
		}
	}
}
