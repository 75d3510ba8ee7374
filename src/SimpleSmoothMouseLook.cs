/*
 * Turns raw look-axis input into smoothed, optionally clamped camera pitch and body yaw each
 * frame. Start captures the starting rotations and reads invert, field of view and sensitivity
 * from PlayerPrefs, and updateSettings rereads those same prefs later. Update adds smoothed deltas
 * into one absolute offset and rebuilds the rotations from the captured base every frame, and does
 * nothing while Time.timeScale is zero.
 */
using System;
using UnityEngine;

[Serializable]
public class SimpleSmoothMouseLook : MonoBehaviour
{
	public Camera FPSCamera;
	public Camera PawCamera;
	private Vector2 _mouseAbsolute;
	private Vector2 _smoothMouse;
	public Vector2 clampInDegrees;
	public bool lockCursor;
	public Vector2 sensitivity;
	public Vector2 smoothing;
	public Vector2 targetDirection;
	public Vector2 targetCharacterDirection;
	public int inv;
	public GameObject characterBody;
	private string ctrlLookX;
	private string ctrlLookY;
	
	public SimpleSmoothMouseLook()
	{
		this.clampInDegrees = new Vector2(360, 180);
		this.sensitivity = new Vector2(2, 2);
		this.smoothing = new Vector2(3, 3);
		this.inv = 1;
		// Axis names come from the current ControlManager entry here and are refreshed every frame
		// in Update, so a controller switch takes effect on the next frame.
		this.ctrlLookX = ControlManager.controlList[ControlManager.currController].lookX;
		this.ctrlLookY = ControlManager.controlList[ControlManager.currController].lookY;
	}
	
	public virtual void Start()
	{
		this.targetDirection = this.transform.localRotation.eulerAngles;
		if (this.characterBody != null)
		{
			this.targetCharacterDirection = this.characterBody.transform.localRotation.eulerAngles;
		}
		// An InvertY value of 0 gives inv 1 and a value of 1 gives -1, which flips vertical input.
		this.inv = 1 - (2 * PlayerPrefs.GetInt("InvertY", 0));
		this.FPSCamera.fieldOfView = PlayerPrefs.GetInt("FOV", 60);
		this.PawCamera.fieldOfView = PlayerPrefs.GetInt("FOV", 60);
		// The Sensitivity pref, default 60, replaces the constructor's value of 2 on both axes.
		this.sensitivity = new Vector2(PlayerPrefs.GetInt("Sensitivity", 60), PlayerPrefs.GetInt("Sensitivity", 60));
	}
	
	public virtual void Update()
	{
		this.ctrlLookX = ControlManager.controlList[ControlManager.currController].lookX;
		this.ctrlLookY = ControlManager.controlList[ControlManager.currController].lookY;
		if (Time.timeScale != 0)
		{
			var targetOrientation = Quaternion.Euler(this.targetDirection);
			var targetCharacterOrientation = Quaternion.Euler(this.targetCharacterDirection);
			var mouseDelta = new Vector2(Input.GetAxisRaw(this.ctrlLookX), this.inv * Input.GetAxisRaw(this.ctrlLookY));
			// Input is scaled by sensitivity times smoothing and then lerped by 1/smoothing, for
			// example with sensitivity 2 and smoothing 3, a delta of 1 targets 6 and the first
			// frame moves _smoothMouse from 0 to 2.
			mouseDelta = Vector2.Scale(mouseDelta, new Vector2(this.sensitivity.x * this.smoothing.x, this.sensitivity.y * this.smoothing.y));
			this._smoothMouse.x = Mathf.Lerp(this._smoothMouse.x, mouseDelta.x, 1f / this.smoothing.x);
			this._smoothMouse.y = Mathf.Lerp(this._smoothMouse.y, mouseDelta.y, 1f / this.smoothing.y);
			this._mouseAbsolute += this._smoothMouse;
			// A clamp of 360 or more leaves that axis unlimited, and the default y of 180 keeps
			// pitch within -90 to 90.
			if (this.clampInDegrees.x < 360)
			{
				this._mouseAbsolute.x = Mathf.Clamp(this._mouseAbsolute.x, -this.clampInDegrees.x * 0.5f, this.clampInDegrees.x * 0.5f);
			}
			if (this.clampInDegrees.y < 360)
			{
				this._mouseAbsolute.y = Mathf.Clamp(this._mouseAbsolute.y, -this.clampInDegrees.y * 0.5f, this.clampInDegrees.y * 0.5f);
			}
			// Rotations are rebuilt from the base captured in Start rather than added to, so
			// _mouseAbsolute is the only accumulated state.
			var xRotation = Quaternion.AngleAxis(-this._mouseAbsolute.y, targetOrientation * Vector3.right);
			this.transform.localRotation = xRotation;
			this.transform.localRotation *= targetOrientation;
			Quaternion yRotation;
			if (this.characterBody)
			{
				yRotation = Quaternion.AngleAxis(this._mouseAbsolute.x, this.characterBody.transform.up);
				this.characterBody.transform.localRotation = yRotation;
				this.characterBody.transform.localRotation *= targetCharacterOrientation;
			}
			else
			{
				// Without a character body, yaw is applied to this transform about world up,
				// converted into local space.
				yRotation = Quaternion.AngleAxis(this._mouseAbsolute.x, this.transform.InverseTransformDirection(Vector3.up));
				this.transform.localRotation *= yRotation;
			}
		}
	}
	
	public virtual void updateSettings()
	{
		this.inv = 1 - (2 * PlayerPrefs.GetInt("InvertY", 0));
		// Repeats the reads done in Start, so call this after the prefs change.
		this.FPSCamera.fieldOfView = PlayerPrefs.GetInt("FOV", 60);
		this.PawCamera.fieldOfView = PlayerPrefs.GetInt("FOV", 60);
		this.sensitivity = new Vector2(PlayerPrefs.GetInt("Sensitivity", 60), PlayerPrefs.GetInt("Sensitivity", 60));
	}
}
