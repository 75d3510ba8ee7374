/*
 * Casts a ray forward from this object each frame against the mask and keeps the latest hit for
 * GetHitInfo.
 */
using UnityEngine;

[System.Serializable]
public class PerFrameRaycast : MonoBehaviour
{
	private RaycastHit hitInfo;
	private Transform tr;
	public LayerMask mask;

	public PerFrameRaycast() {
	}

	public void Awake()
	{
		tr = transform;
	}

	public void Update()
	{
		// Resetting first means a miss leaves an empty hit with no collider.
		hitInfo = new RaycastHit();
		Physics.Raycast(tr.position, tr.forward, out hitInfo, Mathf.Infinity, mask);
	}

	public RaycastHit GetHitInfo()
	{
		return hitInfo;
	}
}
