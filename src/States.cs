/*
 * Six movement states backed by int and numbered from zero, so STANDING is 0 and SPRINTING is 5.
 */
using UnityEngine;

[System.Serializable]
public enum States : int
{
	STANDING, WALKING, JUMPING, CROUCHING, CROUCHWALKING, SPRINTING
}
