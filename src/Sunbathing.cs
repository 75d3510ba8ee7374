/*
 * Marks the cat as sunbathing once a Player-tagged collider has stayed in this trigger for three
 * seconds, and leaving resets the flag and timer.
 */
using System;
using UnityEngine;

[Serializable]
public class Sunbathing : MonoBehaviour
{
	public bool catSunbathing;
	private float bathingTimer;
	
	public virtual void Start() {}
	
	public virtual void Update()
	{
		if (this.bathingTimer >= 3 && !this.catSunbathing)
		{
			this.catSunbathing = true;
			Debug.Log("Cat is sunbathing");
		}
	}
	
	public virtual void OnTriggerStay(Collider collider)
	{
		if (collider.tag == "Player" && !this.catSunbathing)
		{
			// Time only builds up until sunbathing starts, so the timer stops at about three
			// seconds.
			this.bathingTimer += Time.deltaTime;
		}
	}
	
	public virtual void OnTriggerExit(Collider collider)
	{
		if (collider.tag == "Player")
		{
			Debug.Log("Cat left sun");
			this.catSunbathing = false;
			this.bathingTimer = 0;
		}
	}
}
