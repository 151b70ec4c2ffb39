/*
 * Drives a tyrannosaur character built on dino_cs. Awake looks up its bones and components. Update
 * runs the shared AI or player logic in UpdateFrame, then moves the body toward the stored
 * destination. LateUpdate bends the spine, neck and tail after the Animator has posed them, then
 * snaps the body to the ground below. Animation events call the sound methods. While the game
 * manager reports it is not playing, all per-frame work stops and the Animator is disabled.
 */
using UnityEngine;

public class rex_cs : dino_cs {

	public AudioClip Bigstep;
	public AudioClip Largesplash;
	public AudioClip Idlecarn;
	public AudioClip Carngrowl1;    
	public AudioClip Carngrowl2;
	public AudioClip Bite;
	public AudioClip Swallow;
	public AudioClip Sniff1;
	public AudioClip Rex1;
	public AudioClip Rex2;


	private AudioSource source;


	private Rigidbody rg;

	/// <summary>
	/// Flat-plane distance under which the destination counts as reached; it is also the minimum
	/// speed needed before the body turns toward its target.
	/// </summary>
	private const float StoppingDistance = 0.5f;

	/// <summary>
	/// Set on the first frame of the run-to-stand slide, so velZ is seeded at 6 only once per
	/// slide.
	/// </summary>
	private bool runToStand;

	//----------------------------------
	private Vector3 velocity = Vector3.zero;


	public override void Awake() {
		// Any tag name other than Dino2 keeps the default kill radius of 3 in UpdateFrame.
		setTagName("Dino3");
		base.Awake ();


		// Paths are relative to this object; if the model hierarchy differs, Find returns null and
		// LateUpdate throws on the missing bone.
		Tail1 = transform.Find("Rex/root/tail0/tail1");
		Tail2 = transform.Find("Rex/root/tail0/tail1/tail2");
		Tail3 = transform.Find("Rex/root/tail0/tail1/tail2/tail3");
		Tail4 = transform.Find("Rex/root/tail0/tail1/tail2/tail3/tail4");
		Tail5 = transform.Find("Rex/root/tail0/tail1/tail2/tail3/tail4/tail5");
		Tail6 = transform.Find("Rex/root/tail0/tail1/tail2/tail3/tail4/tail5/tail6");
		
		Spine0 = transform.Find("Rex/root/spine0");
		Spine1 = transform.Find("Rex/root/spine0/spine1");
		Spine2 = transform.Find("Rex/root/spine0/spine1/spine2");
		
		Neck0 = transform.Find("Rex/root/spine0/spine1/spine2/spine3/neck0");
		Neck1 = transform.Find("Rex/root/spine0/spine1/spine2/spine3/neck0/neck1");
		Neck2 = transform.Find("Rex/root/spine0/spine1/spine2/spine3/neck0/neck1/neck2"); 
		Head = transform.Find("Rex/root/spine0/spine1/spine2/spine3/neck0/neck1/neck2/head");
		
		
		source = GetComponent<AudioSource> ();
		rg = GetComponent<Rigidbody> ();
		
		transform.localScale = new Vector3( scale,scale,scale);
		destination = transform.position;

		// AI copies get a random speed of 2 to 4 and a random detection range of 5 to 300, so
		// enemies engage at different distances.
		if (AI) {
			walkSpeed = Random.Range(2.0f,4f);
			playerDistance = Random.Range(5.0f,300f);
		}
	}

	private void Update() {
		if (gameManager.IsPlaying ()){						
			anim.enabled = true;

			UpdateFrame();

			spineYaw = Mathf.Lerp(spineYaw, 0f, 0.05f);
			spinePitch = Mathf.Lerp(spinePitch, 0f, 0.05f);


			// Local copy with its height set to ours, so the distance and direction ignore any
			// vertical offset.
			Vector3 destination = this.destination;
			destination.y = transform.position.y;
			Vector3 dv = (destination - transform.position).normalized;

			float dist = Vector3.Distance (transform.position, destination);

			if (dist < StoppingDistance) {					
					arrived = true;
			}

			if (arrived == true) {
					velocity = Vector3.zero;
			} else {	
				velocity = dv * walkSpeed;
			}
			velocity.y = 0;

			// While a standing idle clip plays, the character neither turns nor moves.
			if (!anim.GetCurrentAnimatorStateInfo(0).IsName("Rex|Stand1A") && 
			    !anim.GetCurrentAnimatorStateInfo(0).IsName("Rex|Stand2A")) {

				// Slerp by deltaTime turns the body gradually toward the rotation that
				// setDestination computed.
				if (velocity.magnitude > StoppingDistance && arrived != true) {
						transform.rotation = Quaternion.Slerp (transform.rotation, characterTargetRotation, Time.deltaTime);
				}
				
				transform.position = transform.position + velocity * Time.deltaTime;					
			}
			
			//------------------------	
			if (arrived) {
				// After arriving mid-run, the body slides forward with velZ starting at 6 and
				// dropping by 0.5 per second until the clip leaves Run.
				if (anim.GetCurrentAnimatorStateInfo(0).IsName("Rex|Run")) {
						if (!runToStand) {
							velZ = 6.0f;
							runToStand = true;
						}
						
						if (velZ > 0.06f) {
							velZ -= Time.deltaTime* 0.5f;
						}
					
						transform.Translate (0f, 0f, velZ * Time.deltaTime);
				} else {
					runToStand = false;
				}
			} else {
				runToStand = false;	
			}		

			// Any speed under 1 marks arrival, which zeroes the velocity on the next frame.
			if (velocity.magnitude < 1.0f) {
				arrived = true;
			}	

			anim.SetFloat("velocity", velocity.magnitude);				
		}else{
			anim.enabled  = false;
		}
	}
	

	private  void LateUpdate(){ 
		if (gameManager.IsPlaying ()){
			// Roll couples yaw and pitch, so a yaw of 24 and a pitch of 12 give a roll of 12;
			// balance eases toward eight times ang.
			spineRoll = (spineYaw * spinePitch)/24f;
			balance = Mathf.Lerp(balance, ang * 8f, 0.05f);
			
			/*** limit ***/
			spineYaw = Mathf.Clamp(spineYaw, -25f, 25f);
			spinePitch = Mathf.Clamp(spinePitch, -12f, 12f);
			
			// Rotations are multiplied onto the pose the Animator has just set, so these offsets
			// add to the clip rather than replace it.
			Spine0.transform.rotation *= Quaternion.Euler(-spinePitch, 0f, 0f);
			Spine1.transform.rotation *= Quaternion.Euler(-spinePitch, 0f, -spineYaw - balance);
			Spine2.transform.rotation *= Quaternion.Euler(-spinePitch, 0f, -spineYaw - balance);
			Neck0.transform.rotation *= Quaternion.Euler(-spinePitch, spineRoll, -spineYaw - balance);
			Neck1.transform.rotation *= Quaternion.Euler(-spinePitch, spineRoll, -spineYaw - balance);
			Neck2.transform.rotation *= Quaternion.Euler(-spinePitch, spineRoll, -spineYaw - balance);
			Head.transform.rotation *= Quaternion.Euler(-spinePitch, spineRoll, -spineYaw - balance);
			
			Tail1.transform.rotation *= Quaternion.Euler(0f, 0f, balance);
			Tail2.transform.rotation *= Quaternion.Euler(0f, 0f, balance);
			Tail3.transform.rotation *= Quaternion.Euler(0f, 0f, balance);
			Tail4.transform.rotation *= Quaternion.Euler(0f, 0f, balance);
			Tail5.transform.rotation *= Quaternion.Euler(0f, 0f, balance);
			Tail6.transform.rotation *= Quaternion.Euler(0f, 0f, balance);

			//not affected by physics
			if (anim.GetCurrentAnimatorStateInfo(0).IsName("Rex|Die1") || 
			    anim.GetCurrentAnimatorStateInfo(0).IsName("Rex|Die2") ) {
				// Kinematic during the death clips, so physics does not push the falling body.
				rg.isKinematic = true;
			} else {
				rg.isKinematic = false;
			}
			
			// Velocity is cleared so that movement comes only from the transform updates.
			rg.velocity = Vector3.zero;			
			rg.freezeRotation = true;
			rg.velocity = Vector3.zero;
			
			RaycastHit hit;
			// Mask that selects only layer 8; the ground probe starts one unit above the pivot and
			// casts straight down.
			int ignoreDinosaur = 1 << 8;
			
			if (Physics.Raycast(transform.position + transform.up, -transform.up, out hit, Mathf.Infinity, ignoreDinosaur)) {
				// A Lerp with t of 1 places the body exactly at the hit height.
				transform.position = new Vector3(transform.position.x, Mathf.Lerp(transform.position.y, hit.point.y, 1f), transform.position.z);
				
				// Eases by 2.5 percent per frame toward an orientation whose up vector is the
				// ground normal.
				transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(Vector3.Cross(transform.right, hit.normal), hit.normal), 2.5f * .01f);
				
				float forwardBackwardTilt = 0f;
				float rightLeftTilt = 0f;
				
				// Past 20 degrees of pitch or roll, the body slides downhill by a fifth of the
				// tilt per second, and ang leans the balance toward plus or minus 2.
				if (Mathf.DeltaAngle(transform.eulerAngles.x, 0f) > 20 || Mathf.DeltaAngle(transform.eulerAngles.x, 0f) < -20 || Mathf.DeltaAngle(transform.eulerAngles.z, 0f) > 20 || Mathf.DeltaAngle(transform.eulerAngles.z, 0f) < -20) {
					forwardBackwardTilt += Time.deltaTime * -(Mathf.DeltaAngle(transform.eulerAngles.x, 0f) / 5f);
					rightLeftTilt += Time.deltaTime * (Mathf.DeltaAngle(transform.eulerAngles.z, 0f) / 5f);
					
					if (rightLeftTilt > 0f)
						ang = Mathf.Lerp(ang, 2f, 0.025f);
					else
						ang = Mathf.Lerp(ang, -2f, 0.025f);
					
					transform.Translate(rightLeftTilt, 0f, forwardBackwardTilt);
				}
			}
			transform.localScale = new Vector3( scale,scale,scale);
			// Mass scales with size, giving 5 at the default scale of 0.25.
			rg.mass = 20f*scale;
		}
	}


	// Called by animation
	public void playFootStep() {
		// AI footsteps play quieter, at 0.3 instead of 0.75; in water the splash clip replaces the
		// step clip.
		float vol = 0.75f;
		if (AI) {
			vol = 0.3f;
		}
		source.PlayOneShot (onwater ? Largesplash : Bigstep, vol);
	}
	
	// Called by animation
	public void playAttack() {			
		float vol = 0.5f;	
		source.PlayOneShot (Carngrowl2, vol);
	}
	
	// Called by animation
	public void playDie() {
		float vol = 0.7f;		
		source.PlayOneShot (Carngrowl1, vol);
	}
}
