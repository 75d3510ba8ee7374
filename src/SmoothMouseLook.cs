using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SmoothMouseLook : MonoBehaviour
{
	private float rotationX = 0f;
	private float rotationY = 0f;
	public float sensitivityX = 2F;
	public float sensitivityY = 2F;
	
	public float defaultSensX = 2F;
	public float defaultSensY = 2F;
	
	private Quaternion xQuaternion;
	private Quaternion yQuaternion;
	private Quaternion originalRotation;
	
	public float minimumY = -60F;
	public float maximumY = 60F;
	
	public int frameCounterX = 35;
	public int frameCounterY = 35;
	
	private List<float> rotArrayX = new List<float>();
	private List<float> rotArrayY = new List<float>();
	
    public virtual void Start()
	{
		Screen.lockCursor = true;
		// Make the rigid body not change rotation
		if (GetComponent<Rigidbody>())
			GetComponent<Rigidbody>().freezeRotation = true;
		originalRotation = transform.localRotation;
	}

    public virtual void Update()
	{
		var average = 0f;
		// Rotation is stored as an absolute angle, and the view uses the average of recent values.
		// The camera therefore trails the mouse and settles once input stops.
		rotationX += Input.GetAxis("Mouse X") * sensitivityX;
		rotArrayX.Add(rotationX);
		
		// An entry is dropped when the list passes frameCounterX, so the average covers at most
		// frameCounterX frames, which is 35 by default. The list is never empty here because
		// an entry was just added.
		if (rotArrayX.Count > frameCounterX) {
			rotArrayX.RemoveAt(0);
		}
		for(var i = 0; i < rotArrayX.Count; i++) {
			average += rotArrayX[i];
		}
		average /= rotArrayX.Count;
		

		var averageY = 0f;
		rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
		rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);
		rotArrayY.Add(rotationY);
		
		if (rotArrayY.Count > frameCounterY) {
			rotArrayY.RemoveAt(0);
		}
		for(var j = 0; j < rotArrayY.Count; j++) {
			averageY += rotArrayY[j];
		}
		averageY /= rotArrayY.Count;
		
		
		xQuaternion = Quaternion.AngleAxis (average, Vector3.up);
		yQuaternion = Quaternion.AngleAxis (averageY, Vector3.left);

		transform.localRotation = originalRotation * xQuaternion * yQuaternion;
	}
}
