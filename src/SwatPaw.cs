/*
 * Drives a first-person paw that swats physics objects. Start caches components and works out the
 * swing limits from the paw's resting pose. Update then runs a small state machine held in
 * swatting: when idle it waits for one of three inputs. Two of them swing the paw sideways through
 * the arc, and the third thrusts it forward and holds it as a poke until released. togglePaw shows
 * the paw and enables collisions with the PhysObj layer only from the start to the end of a move,
 * so OnTriggerEnter, which reads swatting and the current input axes, pushes objects only during a
 * swat.
 */
using UnityEngine;

[System.Serializable]
public class SwatPaw : MonoBehaviour
{
	/// <summary>
	/// swatArc 160 puts the swing limits 80 degrees either side of the resting yaw. swatSpeed is
	/// degrees per second for swings and, divided by 100 in integer math, the poke's travel speed
	/// (4 units per second at 400).
	/// </summary>
	public int swatArc = 160;
	public int swatSpeed = 400;
	public int swatForce = 1000;
	
	public Mesh rightPawMesh;
	public Mesh leftPawMesh;	
	public Mesh rightPawOutlineMesh;
	public Mesh leftPawOutlineMesh;	
	
	public GameObject outlineObj;

    public soundClips swatAudios = new soundClips();

	private int defaultAng;
	private int startAng;
	private int endAng;
	
	private float startPosZ;
	private float rightPosX;
	private float leftPosX;
	private Vector3 defaultPos;
	
	/// <summary>
	/// 0 is idle, 1 and 2 are the swings started by swat1 and swat2, and 3 is the poke; Update only
	/// accepts new input while this is 0.
	/// </summary>
	private int swatting;
	/// <summary>
	/// X rotation of the paw during a poke: 75 on the left side, 285 on the right, eased toward the
	/// look input while the poke is held.
	/// </summary>
	private float pokeRot;
	/// <summary>
	/// Side of the most recent move, 1 left or 2 right; a poke keeps this side unless a side key or
	/// button is pressed in the same frame.
	/// </summary>
	private int lastSwat;
	private int pawLayer;
	private int physObjLayer;

	private MeshRenderer thisMeshRenderer;
	private MeshFilter thisMeshFilter;
	private Transform thisTransform;
	private Rigidbody thisRigidbody;
	private Collider thisCollider;
	
	private MeshFilter outlineMeshFilter;
	private MeshRenderer outlineMeshRenderer;
	
	private RoomManager stats;

    private AudioClip[] swatAudioList = new AudioClip[3];
	private AudioSource swatSound;
	
	/// <summary>
	/// Read from PlayerPrefs in Start; scales how far horizontal look input tilts the held poke.
	/// </summary>
	private int sensitivityX;

	/// <summary>
	/// Latches that stop a held trigger axis from starting a new swat every frame; they are cleared
	/// at the bottom of Update.
	/// </summary>
	private bool triggerLDown;
	private bool triggerRDown;
	
	/// <summary>
	/// Input names for the active controller, read once at construction and again at the top of
	/// every Update so a controller switch takes effect on the next frame.
	/// </summary>
	private string ctrlSwat1 = ControlManager.controlList[ControlManager.currController].swat1;
	private string ctrlSwat2 = ControlManager.controlList[ControlManager.currController].swat2;
	private string ctrlSwat3 = ControlManager.controlList[ControlManager.currController].swat3;
	
	private string ctrlLookX = ControlManager.controlList[ControlManager.currController].lookX;
	private string ctrlLookY = ControlManager.controlList[ControlManager.currController].lookY;
	
	private string ctrlHoriz = ControlManager.controlList[ControlManager.currController].horiz;
	private string ctrlVert = ControlManager.controlList[ControlManager.currController].vert;

    public virtual void Start()
	{
        // The yaw is truncated to whole degrees and both swing limits are built from it: with a
        // resting yaw of 0, startAng is 80 and endAng is -80.
        defaultAng = (int)GetComponent<Rigidbody>().transform.localRotation.eulerAngles.y;

        startAng = defaultAng + (swatArc / 2);
        endAng = defaultAng - (swatArc / 2);

        defaultPos = GetComponent<Rigidbody>().transform.localPosition;
        // The poke starts from local z -1 and slides forward from there.
        startPosZ = -1;
		rightPosX = defaultPos.x;
		// The left side mirrors the resting x across the parent's centre.
		leftPosX = -defaultPos.x;

		pokeRot = 285f;
		lastSwat = 2;
		pawLayer = LayerMask.NameToLayer("Paw");
		physObjLayer = LayerMask.NameToLayer("PhysObj");
		thisMeshRenderer = GetComponent<MeshRenderer>();
		thisMeshFilter = GetComponent<MeshFilter>();
		thisTransform = transform;
		thisRigidbody = GetComponent<Rigidbody>();
		thisCollider = GetComponent<Collider>();

		outlineMeshFilter = outlineObj.GetComponent<MeshFilter>();
		outlineMeshRenderer = outlineObj.GetComponent<MeshRenderer>();
		
		stats = GameObject.FindWithTag("RoomManager").GetComponent<RoomManager>();
		
		swatSound = GetComponent<AudioSource>();

		swatAudioList[0] = swatAudios.swatAudio1;
		swatAudioList[1] = swatAudios.swatAudio2;
		swatAudioList[2] = swatAudios.swatAudio3;
		

		// Defaults to 60 when no preference has been saved.
		sensitivityX = PlayerPrefs.GetInt("Sensitivity", 60);

		// The paw starts hidden and unable to hit PhysObj objects.
		togglePaw(false);
	}

    public virtual void Update()
	{
		ctrlSwat1 = ControlManager.controlList[ControlManager.currController].swat1;
		ctrlSwat2 = ControlManager.controlList[ControlManager.currController].swat2;
		ctrlSwat3 = ControlManager.controlList[ControlManager.currController].swat3;
		
		ctrlLookX = ControlManager.controlList[ControlManager.currController].lookX;
		ctrlLookY = ControlManager.controlList[ControlManager.currController].lookY;
		
		ctrlHoriz = ControlManager.controlList[ControlManager.currController].horiz;
		ctrlVert = ControlManager.controlList[ControlManager.currController].vert;
	
		// A time scale of 0 skips all input and movement, and the trigger latches stay as they
		// are.
		if (Time.timeScale != 0) {
			if (swatting == 0 && !stats.gameOver) {

				// Each part tests one controller type: type 0 uses a button press, type 1 fires
				// when the axis goes above 0, and type 2 fires when it reaches 0.5. The latch
				// keeps types 1 and 2 from refiring while the trigger stays held. && binds tighter
				// than ||, so the type 0 test stands on its own.
				if (ControlManager.currController == 0 && Input.GetButtonDown(ctrlSwat1) || (ControlManager.currController == 1 && Input.GetAxisRaw(ctrlSwat1) > 0 && !triggerLDown) || (ControlManager.currController == 2 && Input.GetAxisRaw(ctrlSwat1) >= 0.5f && !triggerLDown)) {
					
					// The swing begins at endAng, and case 1 below turns it toward startAng.
					GetComponent<Rigidbody>().transform.localEulerAngles = new Vector3(0f, endAng, 0f);
					setPawPosX(leftPosX);
					thisMeshFilter.mesh = leftPawMesh;
					outlineMeshFilter.mesh = leftPawOutlineMesh;
					
					pokeRot = 75f;
					swatting = 1;
					lastSwat = 1;
					togglePaw(true);

                    // Random.Range with int bounds excludes the upper bound, so this picks index
                    // 0, 1 or 2.
                    swatSound.clip = swatAudioList[Random.Range(0, swatAudioList.Length)];
                    swatSound.Play();
					
					triggerLDown = true;
				}
				else if (ControlManager.currController == 0 && Input.GetButtonDown(ctrlSwat2) || (ControlManager.currController == 1 && Input.GetAxisRaw(ctrlSwat2) > 0 && !triggerRDown) || (ControlManager.currController == 2 && Input.GetAxisRaw(ctrlSwat2) <= -0.5f && !triggerRDown)) {
						
					GetComponent<Rigidbody>().transform.localEulerAngles = new Vector3(0f, startAng, 0f);
					setPawPosX(rightPosX);
					thisMeshFilter.mesh = rightPawMesh;
					outlineMeshFilter.mesh = rightPawOutlineMesh;
					
					pokeRot = 285f;
					swatting = 2;
					lastSwat = 2;
					togglePaw(true);
					
					swatSound.clip = swatAudioList[Random.Range(0, swatAudioList.Length)];
                    swatSound.Play();

					triggerRDown = true;
				}
				else if (Input.GetButtonDown(ctrlSwat3) || ( ControlManager.currController == 0 && Input.GetMouseButtonDown(2) )) {

                    // The side changes only if its key or button goes down in this same frame;
                    // otherwise lastSwat and pokeRot keep the previous side.
                    if ( (ControlManager.currController == 0 && Input.GetKeyDown(KeyCode.Q)) || (ControlManager.currController == 1 && Input.GetKeyDown(KeyCode.JoystickButton13)) || (ControlManager.currController == 2 && Input.GetKeyDown(KeyCode.JoystickButton4))) {
						
						setPawPosX(leftPosX);
						thisMeshFilter.mesh = leftPawMesh;
						outlineMeshFilter.mesh = leftPawOutlineMesh;
						
						lastSwat = 1;
						pokeRot = 75f;
						
					}
					
					if ( (ControlManager.currController == 0 && Input.GetKeyDown(KeyCode.E)) || (ControlManager.currController == 1 && Input.GetKeyDown(KeyCode.JoystickButton14)) || (ControlManager.currController == 2 && Input.GetKeyDown(KeyCode.JoystickButton5))) {
						
						setPawPosX(rightPosX);
						thisMeshFilter.mesh = rightPawMesh;
						outlineMeshFilter.mesh = rightPawOutlineMesh;
						
						lastSwat = 2;
						pokeRot = 285f;
					}
					
					// Applies the side's tilt, returns the yaw to rest and moves the paw back to
					// startPosZ before it starts extending.
					GetComponent<Rigidbody>().transform.localEulerAngles = new Vector3(pokeRot, defaultAng, 0f);
					setPawPosZ(startPosZ);
					
					swatting = 3;
					togglePaw(true);

					swatSound.clip = swatAudioList[Random.Range(0, swatAudioList.Length)];
                    swatSound.Play();
				}
			}
			else if (Time.timeScale != 0) {
				switch (swatting) {
					case 1:
						// Turns by swatSpeed times the frame time each frame; once the next step
						// would reach startAng, the paw snaps back to rest and hides. At 400
						// degrees per second the 160 degree arc takes about 0.4 seconds.
						if (GetComponent<Rigidbody>().transform.localRotation.eulerAngles.y + swatSpeed*Time.deltaTime >= startAng) {
							
							GetComponent<Rigidbody>().transform.localEulerAngles = new Vector3(0f, defaultAng, 0f);
							
							swatting = 0;
							togglePaw(false);
						}
						else {
							GetComponent<Rigidbody>().transform.Rotate(Vector3.up, swatSpeed * Time.deltaTime);
						}
						break;
					case 2:
						// Mirror of case 1: turns in the negative direction until the next step
						// would reach endAng.
						if (GetComponent<Rigidbody>().transform.localRotation.eulerAngles.y + -swatSpeed*Time.deltaTime <= endAng) {
							
							GetComponent<Rigidbody>().transform.localEulerAngles = new Vector3(0f, defaultAng, 0f);
							
							swatting = 0;
							togglePaw(false);
						}
						else {
							GetComponent<Rigidbody>().transform.Rotate(Vector3.up, -swatSpeed * Time.deltaTime);
						}
						break;
					case 3:
						// Extends until local z is 0.25 past the rest z, then holds there with z
						// pinned.
						if (GetComponent<Rigidbody>().transform.localPosition.z >= (defaultPos.z + 0.25f)) {
							
							setPawPosZ(defaultPos.z + 0.25f);
							
							float pokeChange = 0f;
							
							if (lastSwat == 1) {
								// Positive lookX lowers the target tilt from 75, floored at 0: at
								// sensitivity 60 a lookX of 0.01 gives 75 - 90 = -15, which
								// becomes 0. Negative look input has no effect on this side.
								pokeChange = Mathf.Max((75f - ( 150 * sensitivityX * (Mathf.Max(Input.GetAxis(ctrlLookX), 0)))), 0);
								// Moves a fraction of the way toward the target each frame: with a
								// frame time of 0.02 the factor is 0.2, so 75 heading to 0 becomes
								// 60.
								pokeRot += (pokeChange - pokeRot) * Time.deltaTime * 10;
								
								GetComponent<Rigidbody>().transform.localEulerAngles = new Vector3(pokeRot, defaultAng, 0f);
							}
							else if (lastSwat == 2) {
								// Mirror for the right side: negative lookX raises the target
								// above 285, capped at 360; at sensitivity 60 a lookX of -0.01
								// gives 375, which becomes 360.
								pokeChange = Mathf.Min((285f - ( 150 * sensitivityX * (Mathf.Min(Input.GetAxis(ctrlLookX), 0)))), 360);
								pokeRot += (pokeChange - pokeRot) * Time.deltaTime * 10;
								
								GetComponent<Rigidbody>().transform.localEulerAngles = new Vector3(pokeRot, defaultAng, 0f);
							}
							
							// The poke ends when neither the swat3 button nor the middle mouse
							// button is held, or when joystick button 13 or 14 is released this
							// frame. The paw then returns to rest and pokeRot resets for its side.
							if (!Input.GetButton(ctrlSwat3) && !Input.GetMouseButton(2) || Input.GetKeyUp(KeyCode.JoystickButton13) || Input.GetKeyUp(KeyCode.JoystickButton14)) {
								
								GetComponent<Rigidbody>().transform.localEulerAngles = new Vector3(0f, defaultAng, 0f);
								
								setPawPosZ(defaultPos.z);
								
								if (lastSwat == 1) pokeRot = 75f;
								else if (lastSwat == 2) pokeRot = 285f;
								
								swatting = 0;
								togglePaw(false);
							}
						}
						else {
							// Translate with no space argument moves along the paw's own left
							// axis; swatSpeed/100 is integer division, so 400 gives 4 units per
							// second.
							GetComponent<Rigidbody>().transform.Translate(Vector3.left * (swatSpeed/100) * Time.deltaTime);
						}
						break;
				}
			}
			// Clears the latches once the axis reads -1 for type 1 or exactly 0 for type 2, so the
			// next press can swat again.
			if ( (ControlManager.currController == 1 && Input.GetAxisRaw(ctrlSwat1) == -1) || (ControlManager.currController == 2 && Input.GetAxisRaw(ctrlSwat1) == 0)) triggerLDown = false;
			if ( (ControlManager.currController == 1 && Input.GetAxisRaw(ctrlSwat2) == -1) || (ControlManager.currController == 2 && Input.GetAxisRaw(ctrlSwat2) == 0)) triggerRDown = false;
		}
	}
	
	
	/// <summary>
	/// Only objects on the PhysObj layer are pushed. The impulse grows linearly with mass: a mass
	/// of 1 gives 6.316 + 3.684 = 10, and a mass of 5 gives 24.736. swatForce is not used here.
	/// </summary>
	public virtual void OnTriggerEnter(Collider collider) {
		if (collider.gameObject.layer == physObjLayer) {
			
			var mass = collider.attachedRigidbody.mass;
			var killForce = 6.316f + 3.684f * mass;
			
			// The parent's forward with its vertical part removed, so forward pushes stay
			// horizontal.
			Vector3 direction = new Vector3(thisTransform.parent.gameObject.transform.forward.x, 0, thisTransform.parent.gameObject.transform.forward.z);
			
			switch (swatting) {
				
				case 1: // Right
					collider.attachedRigidbody.AddForce ((thisTransform.parent.gameObject.transform.right * killForce), ForceMode.Impulse);
					break;
				case 2: // Left
					collider.attachedRigidbody.AddForce (-(thisTransform.parent.gameObject.transform.right * killForce), ForceMode.Impulse);
					break;
				case 3: // Poke
					// Below the rest z the paw is still thrusting, so the hit goes straight ahead;
					// once it is extended, the push follows the current input instead.
					if (GetComponent<Rigidbody>().transform.localPosition.z < defaultPos.z) {
						collider.attachedRigidbody.AddForce(direction * killForce, ForceMode.Impulse); }
					else {
						// The sideways part is lookX, clamped to ±2, times three-eighths of
						// killForce, plus horizontal movement times a quarter. With killForce 10
						// and lookX 2 that is 7.5 before the movement term.
						collider.attachedRigidbody.AddForce((Mathf.Clamp(Input.GetAxis(ctrlLookX), -2, 2) * ((killForce * 0.75f) / 2) + (Input.GetAxis(ctrlHoriz) * (killForce * 0.25f))) * (thisTransform.parent.gameObject.transform.right), ForceMode.Impulse);
						// Only forward movement input counts here, 0 to 1, giving up to half of
						// killForce.
						collider.attachedRigidbody.AddForce((Mathf.Clamp(Input.GetAxis(ctrlVert), 0, 1) * (killForce / 2)) * direction, ForceMode.Impulse);
						// Vertical look, clamped to ±2, gives up to half of killForce up or down.
						collider.attachedRigidbody.AddForce((Mathf.Clamp(Input.GetAxis(ctrlLookY), -2, 2) * (killForce / 4)) * thisTransform.parent.gameObject.transform.up, ForceMode.Impulse);
					}
					break;
			}
		}
	}
	
	
	/// <summary>
	/// Physics.IgnoreLayerCollision is a global setting, so hiding the paw turns off collisions
	/// between every object on the Paw and PhysObj layers, not just this one.
	/// </summary>
	public void togglePaw(bool on) {
		thisMeshRenderer.enabled = on;
		outlineMeshRenderer.enabled = on;
		Physics.IgnoreLayerCollision(pawLayer, physObjLayer, !on);
	}
	
	
	/// <summary>
	/// transform.localPosition returns a Vector3 struct, so one axis is changed on a copy that is
	/// then assigned back; setPawPosZ does the same for z.
	/// </summary>
	private void setPawPosX(float x) {
		Vector3 pos = GetComponent<Rigidbody>().transform.localPosition;
		pos.x = x;
		GetComponent<Rigidbody>().transform.localPosition = pos;
	}
	
	
	private void setPawPosZ(float z) {
		Vector3 pos = GetComponent<Rigidbody>().transform.localPosition;
		pos.z = z;
		GetComponent<Rigidbody>().transform.localPosition = pos;
	}
}

/// <summary>
/// Inspector group for the three swat sounds that Start copies into swatAudioList.
/// </summary>
[System.Serializable]
public class soundClips {
    public AudioClip swatAudio1;
    public AudioClip swatAudio2;
    public AudioClip swatAudio3;
}
