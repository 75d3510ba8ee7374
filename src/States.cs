using UnityEngine;

[System.Serializable]
public enum States : int
{
	/// <summary>
	/// The explicit int base keeps the default numbering, STANDING at 0 through SPRINTING at 5.
	/// </summary>
	STANDING, WALKING, JUMPING, CROUCHING, CROUCHWALKING, SPRINTING
}
