/*
 * Gives a physics prop its point value, sounds, particles and breakage, and at the lowest quality
 * level hides it while something blocks the line to the player. Start caches the audio source,
 * renderers, the player transform and the player's linecast layers, so Update and the collision
 * handlers rely on Start having run. The first floor contact plays a random landing clip, reports
 * name, type and points to the RoomManager, spawns particles and, for breakable props, replaces
 * the object with impulsed pieces.
 */
using UnityEngine;

/// <summary>
/// Clips set per prop: audio1 to audio3 are picked at random on landing, hitAudio1 plays on paw
/// contact.
/// </summary>
[System.Serializable]
public class audioClips 
{
	public AudioClip audio1;
	public AudioClip audio2;
	public AudioClip audio3;
	public AudioClip hitAudio1;
}

[System.Serializable]
public class PhysObjProperties : MonoBehaviour
{
	private string objName;

	public int basePointValue=100;
	private int pointValue;

	public objTypeNames objType;

	private string objTypeStr;
	
	// Various options
	public bool isBreakable;
	public GameObject breakPieces;
	public Vector3 massCenter;
	public audioClips audios = new audioClips();
	
	// Sounds
	private AudioClip[] audioList = new AudioClip[3];
	private AudioSource sound;
	
	// Particles
	public GameObject crashParticles;
	public GameObject dustParticles;
	private bool hasHitFloor;
	
	//Transparency
	private Transform playerTransform;
	private MeshRenderer thisMeshRenderer;
	private Component[] renderers;
	private LayerMask linecastLayers;

	public PhysObjProperties()
	{
		audios = new audioClips();
		audioList = new AudioClip[3];
	}

	public void Start() 
	{
		objName = this.name;
		objTypeStr = objType.ToString();
		
		// dynamic mass center
		rigidbody.centerOfMass = massCenter;
		// Points scale with starting height and use integer division: base 100 at y 2.4 gives
		// (100/5) times (2+1), so 60.
		pointValue = (int)((basePointValue/5)*(Mathf.Round(transform.position.y)+1));

		// Assign sound clips
		sound = (AudioSource)gameObject.GetComponent(typeof(AudioSource));
		audioList[0] = audios.audio1;
		audioList[1] = audios.audio2;
		audioList[2] = audios.audio3;

		// Start requires an object named "FPSController(Clone)" in the scene, otherwise reading
		// its transform throws.
		playerTransform = GameObject.Find("FPSController(Clone)").transform;
		thisMeshRenderer = (MeshRenderer)gameObject.GetComponent(typeof(MeshRenderer));
		// This includes the renderer on this object itself, not only on its children.
		renderers = this.GetComponentsInChildren(typeof(Renderer));
		linecastLayers = ((RigidbodyFPS)playerTransform.gameObject.GetComponent(typeof(RigidbodyFPS))).phyObjLinecastLayers;

	}

	public void Update()
	{
		// Occlusion hiding runs only at quality level 0; at other levels renderers keep their last
		// state.
		if(QualitySettings.GetQualityLevel() ==0){
			// Linecast reports any collider on the player's layers between prop and player, and
			// renderers are hidden while one is found.
			if(Physics.Linecast(transform.position, playerTransform.position, linecastLayers)){

				thisMeshRenderer.enabled = false;
				foreach(Renderer i in renderers) {
					i.enabled = false;
				}
				
			} else {
				thisMeshRenderer.enabled = true;
				foreach (Renderer i in renderers) {
					i.enabled = true;
				}
			}
		}
	}

	/// <summary>
	/// A paw touching the trigger and a paw colliding both play the same hit clip.
	/// </summary>
	public void OnTriggerEnter(Collider collider) {
		if (collider.tag == "Paw") {
			sound.clip = audios.hitAudio1;
			sound.Play();
		}
	}
	
	// Main function for handling collision events.
	public void OnCollisionEnter(Collision collision) {
		// Play appropriate sound.
		if (collision.collider.tag == "Paw") {
			sound.clip = audios.hitAudio1;
			sound.Play();
		}

		// Handles object hits and sounds.
		if (collision.gameObject.tag == "Floor" && hasHitFloor != true) {
			// The integer Random.Range excludes its upper bound, so this picks index 0, 1 or 2.
			sound.clip = audioList[Random.Range(0,audioList.Length)];
			sound.Play();
			RoomManager manager = (RoomManager)GameObject.FindWithTag("RoomManager").GetComponent(typeof(RoomManager));
			// The enum's integer value indexes objTypeList; a value past its twelve entries would
			// throw.
			if(manager) manager.ObjHitFloor(objName, ObjectManager.objTypeList[(int)objType], pointValue);
			hasHitFloor = true;
			
			// Instantiate particles.
			Instantiate(crashParticles, transform.position, transform.rotation);
			Instantiate(dustParticles, transform.position, transform.rotation);
	
			// If object breaks, show it break.
			if(isBreakable == true) {
				// The prefab reference is overwritten with the spawned instance, which takes this
				// object's pose and scale.
				breakPieces = (GameObject)Instantiate(breakPieces, transform.position, transform.rotation);
				breakPieces.transform.localScale = transform.localScale;
				Vector3 origPos = breakPieces.transform.localPosition;
				// Push pieces outward from the object's origin.
				for (int i = 0; i < breakPieces.GetComponentsInChildren(typeof(Rigidbody)).Length; ++i) {
					// Each piece is pushed along the horizontal offset of its world center of mass
					// from the spawn point, with a fixed 0.5 upward component tilting the push
					// upward.
					float comP_x = breakPieces.GetComponentsInChildren(typeof(Rigidbody))[i].transform.TransformPoint(((Rigidbody)breakPieces.GetComponentsInChildren(typeof(Rigidbody))[i]).centerOfMass).x - origPos.x;
					float comP_y = .5f;
					float comP_z = breakPieces.GetComponentsInChildren(typeof(Rigidbody))[i].transform.TransformPoint(((Rigidbody)breakPieces.GetComponentsInChildren(typeof(Rigidbody))[i]).centerOfMass).z - origPos.z;
					Vector3 newVec = new Vector3(comP_x, comP_y, comP_z);
					(breakPieces.GetComponentsInChildren(typeof(Rigidbody))[i] as Rigidbody).AddForce( ((collision.relativeVelocity.magnitude/5)*newVec.normalized) , ForceMode.Impulse);
				}
			// Only breakable props are destroyed; others stay in place after landing.
			Destroy(this.gameObject);
			}
		}
	}

}
