/*
 * A rigidbody first-person controller that turns input into movement, jumps and crouching. Update
 * rereads the input names from ControlManager each frame and runs a state machine that sets speed,
 * applies jump impulses and calls crouchPlayer to resize the collider and ease the camera.
 * FixedUpdate turns the same axes into a clamped velocity change and applies its own gravity.
 * setGrounded feeds in ground contact and ends a jump on landing. currState, prevState, speed,
 * crouchTime and grounded are shared by all of these, and Start must run first to cache the base
 * speed and camera heights.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(Rigidbody), typeof(CapsuleCollider))]
public class RigidbodyFPS : MonoBehaviour {
	public float speed = 4.0f;
	public float gravity = 10.0f;
	public float maxVelocityChange = 10.0f;
	public float jumpHeight = 2.0f;
	private AudioSource soundSource;
	private bool grounded = false;
	private float sprintSpeed;
	private float startSpeed;
	private float airMove = 1;
	private int extraJumpTime = 0;
	private float crouchTime = 0;
	private float crouchSpeed;
	/// <summary>
	/// These initializers read the current controller once at construction; Update reads them again
	/// every frame so that a controller switch takes effect.
	/// </summary>
	private string ctrlHoriz = ControlManager.controlList[ControlManager.currController].horiz;
	private string ctrlVert = ControlManager.controlList[ControlManager.currController].vert;
	private string ctrlSprint = ControlManager.controlList[ControlManager.currController].sprint;
	private string ctrlJump = ControlManager.controlList[ControlManager.currController].jump;
	private string ctrlCrouch = ControlManager.controlList[ControlManager.currController].crouch;
	public Camera FPSCamera;
	public bool crouchToggle = false;
	public LayerMask checkLayers;
	
	
	private CapsuleCollider thisCollider;
	private float cameraDefaultY;
	private float cameraCrouchY;
	private float crouchAmount = 0.5f;
	public States currState = States.STANDING;
	public States prevState = States.STANDING;
	
	private Vector3 forwardDir;
	public bool debugMode = false;
	public bool forceSpawn = false;
	public string forceSpawnName;
	
	public LayerMask phyObjLinecastLayers;
	
	public void Start () {
		prevState = States.STANDING;
		currState = States.STANDING;
		// Freezing rotation keeps collisions from tipping the capsule over, and built-in gravity
		// is switched off because FixedUpdate applies its own.
		rigidbody.freezeRotation = true;
		rigidbody.useGravity = false;
		sprintSpeed = speed * 2;
		crouchSpeed = speed / 2;
		startSpeed = speed;
		cameraDefaultY = FPSCamera.transform.localPosition.y;
		// The crouched camera sits 0.5 below its starting local height, the same distance as
		// crouchAmount.
		cameraCrouchY = cameraDefaultY - .5f;
		// Each jump calls Play on this, so the object needs an AudioSource.
		soundSource = (AudioSource)GetComponent(typeof(AudioSource));
		thisCollider = (CapsuleCollider)GetComponent(typeof(CapsuleCollider));
		
		// A stored value of 1 makes crouch a toggle; anything else, including no key (default 0),
		// makes it hold-to-crouch.
		crouchToggle = PlayerPrefs.GetInt("CrouchToggle", 0) == 1;
	}
	
	public void Update () {
		ctrlHoriz = ControlManager.controlList[ControlManager.currController].horiz;
		ctrlVert = ControlManager.controlList[ControlManager.currController].vert;
		ctrlSprint = ControlManager.controlList[ControlManager.currController].sprint;
		ctrlJump = ControlManager.controlList[ControlManager.currController].jump;
		ctrlCrouch = ControlManager.controlList[ControlManager.currController].crouch;

		//Crouch toggle or push?
		if (ControlManager.currController == 1 || ControlManager.currController == 2) {
			crouchToggle = true;
		} else if (ControlManager.currController == 0){
			crouchToggle = PlayerPrefs.GetInt("CrouchToggle", 0) == 1;
		}

		//Only control player if time is not frozen.
		if (Time.timeScale != 0) {
			
			//If not grounded and not already JUMPING, switch to JUMPING.
			if (!grounded && currState != States.JUMPING) {
				crouchTime = 0;
				prevState = currState;
				currState = States.JUMPING;
			}
			
			//STANDING
			switch (currState) {
			case States.STANDING:
				crouchPlayer(1);
				if (Input.GetAxis(ctrlHoriz) != 0 || Input.GetAxis(ctrlVert) != 0) {
					speed = startSpeed;
					prevState = currState;
					currState = States.WALKING;
				} else if (Input.GetButtonDown(ctrlCrouch)) {
					speed = crouchSpeed;
					crouchTime = 0;
					prevState = currState;
					currState = States.CROUCHING;
				} else if (Input.GetButtonDown(ctrlJump) && grounded) {
					rigidbody.AddForce(new Vector3 (0, CalculateJumpVerticalSpeed(false), 0), ForceMode.Impulse);
					soundSource.Play();
						prevState = currState;
						currState = States.JUMPING;
				}
				break;
			//WALKING
			case States.WALKING:
				crouchPlayer(1);
				if (Input.GetAxis(ctrlHoriz) == 0 && Input.GetAxis(ctrlVert) == 0) {
					prevState = currState;
					currState = States.STANDING;
				} else if (Input.GetButtonDown(ctrlJump) && grounded) {
					rigidbody.AddForce(new Vector3 (0, CalculateJumpVerticalSpeed(false), 0), ForceMode.Impulse);
					soundSource.Play();
						prevState = currState;
						currState = States.JUMPING;
				} else if (Input.GetButtonDown(ctrlCrouch)) {
					speed = crouchSpeed;
					crouchTime = 0;
					prevState = currState;
					currState = States.CROUCHWALKING;
				}
				break;
			//JUMPING
			case States.JUMPING:
				crouchPlayer(1);
				break;
			case States.CROUCHING:
				crouchPlayer(-1);
				// In hold mode crouch ends on release or whenever the button is not held; in
				// toggle mode it ends on a second press. The upward ray then blocks standing while
				// a checkLayers object is overhead.
				if ((!crouchToggle && Input.GetButtonUp(ctrlCrouch)) || 
				(crouchToggle && Input.GetButtonDown(ctrlCrouch)) ||
				(!crouchToggle && !Input.GetButton(ctrlCrouch))) {
					if (!Physics.Raycast(transform.TransformPoint(thisCollider.center), Vector3.up, 
						Mathf.Abs(thisCollider.center.y)+thisCollider.height/2, checkLayers)) {
						crouchTime = 0;
						prevState = currState;
						currState = States.STANDING;
					}
				} else if (Input.GetAxis(ctrlHoriz) != 0 || Input.GetAxis(ctrlVert) != 0) {
					prevState = currState;
					currState = States.CROUCHWALKING;
				} else if (Input.GetButtonDown(ctrlJump)){
					//Check ceiling
					if (!Physics.Raycast(transform.TransformPoint(thisCollider.center), Vector3.up, 
						Mathf.Abs(thisCollider.center.y)+thisCollider.height/2, checkLayers)) {
						// The crouch jump lifts the body by 0.5 and launches along the camera's
						// forward direction tilted down by 0.15, at 1.25 times the jump speed.
						// crouchTime is reset only after the force is computed, so a charged
						// crouch still boosts this launch.
						transform.position += Vector3.up/2;
						Vector3 temp = new Vector3 (FPSCamera.transform.forward.x, FPSCamera.transform.forward.y - .15f, FPSCamera.transform.forward.z);
						rigidbody.AddForce((CalculateJumpVerticalSpeed(false) * 1.25f) * temp, ForceMode.Impulse);
						soundSource.Play();
						crouchTime = 0;
						prevState = currState;
						currState = States.JUMPING;
					}
				} else {
					// Charging happens only while crouched and idle and is capped at 1 second,
					// which adds up to 4 to jumpHeight in CalculateJumpVerticalSpeed.
					crouchTime = Mathf.Min(crouchTime + Time.deltaTime, 1);
				}
				break;
			case States.CROUCHWALKING:
				crouchPlayer(-1);
				// These three checks are not chained with else, so several can fire in one frame
				// and the last one wins. For example, stopping and releasing crouch together ends
				// in WALKING.
				if (Input.GetAxis(ctrlHoriz) == 0 && Input.GetAxis(ctrlVert) == 0) {
					prevState = currState;
					currState = States.CROUCHING;
				}
				if ((!crouchToggle && Input.GetButtonUp(ctrlCrouch)) || 
				(crouchToggle && Input.GetButtonDown(ctrlCrouch)) ||
				(!crouchToggle && !Input.GetButton(ctrlCrouch))) {
					if (!Physics.Raycast(transform.TransformPoint(thisCollider.center), Vector3.up, 
						Mathf.Abs(thisCollider.center.y)+thisCollider.height/2, checkLayers)) {
						speed = startSpeed;
						crouchTime = 0;
						prevState = currState;
						currState = States.WALKING;
					}
				}
				if (Input.GetButtonDown(ctrlJump)) {
					if (!Physics.Raycast(transform.TransformPoint(thisCollider.center), Vector3.up, 
						Mathf.Abs(thisCollider.center.y)+thisCollider.height/2, checkLayers)) {
						rigidbody.AddForce(new Vector3 (0, CalculateJumpVerticalSpeed(false), 0), ForceMode.Impulse);
						soundSource.Play();
						prevState = currState;
						currState = States.JUMPING;
					}
				}
			break;
			}
		}
	}
	
	public void OnGUI () {
		if (debugMode) {
			GUI.Label(new Rect(16, 64, 200, 200), "State: "+currState+"\nPrevState: "+prevState+"\nGrounded: "+grounded+"\nCrouch Toggle: "+crouchToggle
			+"\nCrouch Time: " + crouchTime + "\nCamera Dir: " + FPSCamera.transform.forward+"\nSpeed: " + speed + "\nTimeScale: " +Time.timeScale+
			"\nMouseX: " + Input.GetAxis("Mouse X")+ "\nMouseY: " + Input.GetAxis("Mouse Y") + "\nCollider Height: " + thisCollider.height +
			"\nCollider center: " + thisCollider.center);
		}
	}
	
	public void FixedUpdate () {
		//If we are in the JUMPING FROM CROUCHING state, ignore movement vectors and rely on freefall to move us about
		if (!(currState == States.JUMPING && prevState == States.CROUCHING)) {
			//Movement control is much weaker while airborne.
			airMove = (grounded ? 1 : 0.1f);
			
			//Velocity movement normalization.
			Vector3 targetVelocity = new Vector3(Input.GetAxis(ctrlHoriz), 0, Input.GetAxis(ctrlVert));
			targetVelocity = transform.TransformDirection(targetVelocity);
			targetVelocity *= speed;
			
			//Apply a proper velocity change as to disallow too rapid movement speed.
			Vector3 velocity = rigidbody.velocity;
			// The change is the gap between the target and the current velocity. With
			// maxVelocityChange 10, a target x of 4 against a current x of -8 gives 12, clamped to
			// 10, or 1 in the air.
			Vector3 velocityChange = (targetVelocity - velocity);
			
			velocityChange.x = Mathf.Clamp(velocityChange.x, -maxVelocityChange, maxVelocityChange);
			velocityChange.z = Mathf.Clamp(velocityChange.z, -maxVelocityChange, maxVelocityChange);
			// Vertical change is zeroed so that steering never cancels jumps or gravity.
			velocityChange.y = 0;
					
			rigidbody.AddForce(velocityChange * airMove, ForceMode.VelocityChange);
		}
		
		//Push us down.
		rigidbody.AddForce(new Vector3 (0, -gravity * rigidbody.mass, 0));
	}
	
	/// <summary>
	/// Uses v = sqrt(2gh) with extra height from crouchTime. With jumpHeight 2 and gravity 10,
	/// crouchTime 0 gives sqrt(40) ≈ 6.32 and crouchTime 1 gives sqrt(120) ≈ 10.95. As an Impulse
	/// this value is divided by mass, so it is the takeoff speed only when the mass is 1.
	/// </summary>
	public float CalculateJumpVerticalSpeed(bool sprintJump) {
	//Takes sprintJump variable, boolean. If sprint jumping, use a larger multiplier.
		int tempSprintMultiplier = (sprintJump == false) ? 2 : 3;
		return Mathf.Sqrt(tempSprintMultiplier * (jumpHeight + (4 * crouchTime)) * gravity);
	}
	
	public void setGrounded(bool val) {
		// A jump ends only on a false-to-true change and always lands in STANDING. The next Update
		// moves on to WALKING if a movement axis is held.
		if (currState == States.JUMPING) {
			if (val && ! grounded) {
				crouchTime = 0;
				prevState = currState;
				currState = States.STANDING;
			}
		}
		grounded = val;
	}
	
	public void crouchPlayer(int dir) {
		//dir = -1      means for crouching
		//dir = 1       means for standing up
		if (dir == -1) {
			// This only shrinks a collider whose height is exactly 1, and standing up only restores
			// one of exactly crouchAmount. This pairing holds only while crouchAmount is 0.5 and
			// the standing height is 1. Any other value leaves the collider unchanged.
			if(thisCollider.height == 1){
				thisCollider.height = thisCollider.height-crouchAmount;
				thisCollider.center = thisCollider.center-new Vector3(0, crouchAmount/2, 0);
			}
			if (FPSCamera.transform.localPosition.y > cameraCrouchY) {
				// The camera moves crouchAmount*8 = 4 units per second and snaps to the target
				// instead of overshooting. At a deltaTime of 0.02 that is 0.08 per frame, so the
				// 0.5 drop takes about 0.125 s.
				if (FPSCamera.transform.localPosition.y-crouchAmount*Time.deltaTime*8 < cameraCrouchY) {
					FPSCamera.transform.localPosition =
					new Vector3(FPSCamera.transform.localPosition.x, cameraCrouchY, FPSCamera.transform.localPosition.z);
				} else {
					FPSCamera.transform.localPosition =
					new Vector3(FPSCamera.transform.localPosition.x, FPSCamera.transform.localPosition.y-crouchAmount*Time.deltaTime*8, FPSCamera.transform.localPosition.z);
				}
			}
		} else if (dir == 1) {
			// The ceiling ray starts at the collider's world-space center and runs |center.y| +
			// height/2. For a collider crouched to center y -0.25 and height 0.5, that is 0.5. If
			// the ray hits something, both the collider and the camera stay crouched.
			if (!Physics.Raycast(transform.TransformPoint(thisCollider.center), Vector3.up, Mathf.Abs(thisCollider.center.y)+thisCollider.height/2, checkLayers)) {
				if(thisCollider.height == crouchAmount){
					thisCollider.height = thisCollider.height+crouchAmount;
					thisCollider.center = thisCollider.center+new Vector3(0, crouchAmount/2, 0);
				}
				if (FPSCamera.transform.localPosition.y < cameraDefaultY) {
					if (FPSCamera.transform.localPosition.y+crouchAmount*Time.deltaTime*8 > cameraDefaultY) {
						FPSCamera.transform.localPosition =
						new Vector3(FPSCamera.transform.localPosition.x, cameraDefaultY, FPSCamera.transform.localPosition.z);
					} else {
						FPSCamera.transform.localPosition =
						new Vector3(FPSCamera.transform.localPosition.x, FPSCamera.transform.localPosition.y+crouchAmount*Time.deltaTime*8, FPSCamera.transform.localPosition.z);
					}
				}
			}
		}
	}
}
