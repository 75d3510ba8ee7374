/*
 * Moves a target in random jitters around its start point until a collider enters its trigger
 * while it is the laser pointer's currTarget. At that point it tells the pointer to move to its
 * next target and stops moving for good.
 */
using UnityEngine;

[System.Serializable]
public class SwitchLaserTarget : MonoBehaviour
{
	private LaserPointerLook laserPointerScript;
	private bool triggered = false;
	
	private Vector3 startPosition;
	private Vector3 newPosition;
	
	private float range = 0.25f;
	/// <summary>
	/// Starts near zero, so the first countdown ends almost at once; after that, each new point is
	/// at most 0.25 from the start on every axis and is held for 0.1 to 0.75 seconds.
	/// </summary>
	private float timer = 0.01f;
	
	
    public virtual void Start()
	{
		laserPointerScript = GameObject.Find("LaserPointer").GetComponent<LaserPointerLook>();
		
		startPosition = transform.position;
		newPosition = new Vector3(Random.Range(startPosition.x - range, startPosition.x + range), Random.Range(startPosition.y - range, startPosition.y + range), Random.Range(startPosition.z - range, startPosition.z + range));
	}

    public virtual void Update()
	{
		if (!triggered) {

			if (timer <= 0) {
				newPosition = new Vector3(Random.Range(startPosition.x - range, startPosition.x + range), Random.Range(startPosition.y - range, startPosition.y + range), Random.Range(startPosition.z - range, startPosition.z + range));
				timer = Random.Range(0.1f, 0.75f);
			}
			else {
				timer -= Time.deltaTime;
			}

			// The int overload of Random.Range gives a rate from 2 to 9, so the easing speed
			// changes every frame.
			transform.position = Vector3.Lerp(transform.position, newPosition, Random.Range(2, 10) * Time.deltaTime);
		}
	}
	
	
    public virtual void OnTriggerEnter(Collider collider)
	{
		if (!triggered && gameObject == laserPointerScript.currTarget) {
			laserPointerScript.NextTarget();
			triggered = true;
		}
	}
}
