using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Base for every dinosaur. It holds the movement target, AI chase and death, player tap-to-move,
/// and the water and contact triggers. Subclasses call UpdateFrame each frame and set the tag name.
/// </summary>
public abstract class dino_cs : MonoBehaviour {
	// BONES
	public Transform Jaw;
	public Transform Spine0;
	public Transform Spine1;
	public Transform Spine2;
	public Transform Spine3;
	
	public Transform Neck0;
	public Transform Neck1;
	public Transform Neck2;
	public Transform Neck3;
	public Transform Neck4;
	public Transform Neck5;
	public Transform Neck6;
	public Transform Neck7;
	public Transform Neck8;
	public Transform Neck9;
	public Transform Neck10;
	public Transform Neck11;
	public Transform Neck12;
	public Transform Neck13;
	public Transform Neck14;
	public Transform Neck15;
	public Transform Neck16;
	
	public Transform Head;
	
	public Transform Tail0;
	public Transform Tail1;
	public Transform Tail2;
	public Transform Tail3;
	public Transform Tail4;
	public Transform Tail5;
	public Transform Tail6;
	public Transform Tail7;
	public Transform Tail8;
	
	// VARIABLES FOR ANIMATION
	public float walkSpeed = 6f;
	public float spineYaw;
	public float spinePitch;
	public float spineRoll;
	
	public float balance;
	public float ang;
	
	public float velZ;
	public float animcount;
	
	public float scale = 0.25f;
	
	// SCORES
	public int score = 100;
	
	//CAMERA
	public Texture[] skin;
	public Texture[] eyes;
	
	//SPLASH
	public bool onwater;
	
	//BEING KILLED
	public bool isdead;
	
	//AI or PLAYER
	public bool AI; //used for AI character

	public bool attack;	//true / false if player is in attack mode
	
	
	//represent the character arrived the destination
	public bool arrived;
	public Vector3 destination;

	//If true, the enemy is dead.
	public bool isDead;

	//Game Manager reference
	public GameManager gameManager;
	
	//animator reference
	public Animator anim;

	/// <summary>
	/// Taps only reach floor within 100 units; farther ground is ignored.
	/// </summary>
	private float rayLength = 100f;
	//detect the floor only
	private int floorMask;
	
	//environment info/////
	public Quaternion characterTargetRotation;
	
	//distance between computer controlling character  and player
	public float playerDistance = 30.0f;
		
	//dino2 is brachio
	private string tagName; 


	public virtual void Awake() {
		floorMask = LayerMask.GetMask ("Floor");

		gameManager = FindObjectOfType<GameManager>();		//reference to game manager

		anim = GetComponent<Animator>();

	}

	// Use this for initialization
	void Start () {
	
	}


	//update function called from default to have a frame synched update
	public void UpdateFrame() {
		if(AI){	//logic to run computer-controlled character if AI is set to true.						
			// Kill radius: 3 units, or 5 for the "Dino2" tag.
			float killRadius = 3f;

			if(tagName == "Dino2"){
				killRadius = 5f;
			}

			//calculate distance between the gameobject and the player
			float distance = Vector3.Distance (transform.position, gameManager.getPlayerPosition ());

			//enter the if statement if the distance between player and computer character is less than playerDistance
			if (distance < playerDistance) {		
					// Inside playerDistance arrived is set every frame. Within 20 units,
					// setDestination clears it again, so the AI moves only that close.
					arrived = true;
					
					if (distance < 20.0f && !isDead) {
						setDestination (gameManager.getPlayerPosition ());
				}
				
				// Plays the attack animation at under 10 units.
				if (distance < 10.0f && !isDead) {	
					anim.SetBool ("attack", true);
				} else {
					anim.SetBool ("attack", false);
				}
				
				// The player coming this close kills the AI. isDead makes the score and enemy
				// count change only once.
				if (distance < killRadius && !isDead) {	//if close enough, the computer character is dead
					anim.SetBool ("attack", false);
					anim.SetBool ("die", true);		//animation

					isDead = true;						//set inner flag
					
					gameManager.addScore (score);
					gameManager.subEnemyCnt ();			//update list			
					
					// The "Finish" tag matches none of the player's attack checks. Destroy waits
					// 20 seconds so the death clip can play.
					this.tag = "Finish";
					Destroy (this.gameObject, 20.0f);	//destory game object 
				}
			}
			else if(!isDead){
				// Beyond playerDistance a live AI keeps heading for the player.
				setDestination (gameManager.getPlayerPosition ());					
			}
		}else{	//player-controlled character			
			//if attack button is pressed, set up to play attack animation
			if (attack) {				
				anim.SetBool("attack", true);
			} else {
				//reset animation parameters
				anim.SetBool("attack", false);
			}

			//check mouse click
			if(gameManager.Clicked()){				
	            // Taps on UI elements do not move the dinosaur.
	            if (EventSystem.current.IsPointerOverGameObject()){
					return;
				}

				//get current x,y position
				Vector2 clickPosition = gameManager.GetCurrentPosition();		

				//set x,y,z where z is calculated based on the x,y position using mathmetical computation
				Ray ray = Camera.main.ScreenPointToRay(clickPosition);
				RaycastHit floorHit;				

				if(Physics.Raycast(ray, out floorHit,rayLength,floorMask)){					
					arrived = false;
					setDestination(floorHit.point);					
				}
			}
		}
	}
	
	
	//----------------------------------------------
	//WATER COLLIDER

	//check if collide with colliders with tigger state	
	void OnTriggerStay(Collider coll) {		//colliding while triggering							
		if(coll.transform.name == "Water") {	//if compare player is colliding with water			
			// Water slows the animation to 75%; OnTriggerExit sets it back to 1.
			anim.speed = 0.75f;
			onwater = true;			
		}		

		// Only the player starts an attack on contact; AI contact is ignored here.
		if (gameManager.IsPlaying () == true && !AI) {			
			//check if what we collide with is another dinosaur. If collided with other dinosaur play battle animation			
			if (coll.gameObject.tag == "Dino3") {
				// Each tag must sit on an object carrying the matching script, since its isDead is
				// read right away.
				rex_cs othercreature = coll.GetComponent<rex_cs> ();
					
				if(!othercreature.isDead){
					Attack (); //rex
				}
			} else if (coll.gameObject.tag == "Dino1") {
				dime_cs othercreature = coll.GetComponent<dime_cs> ();		
								
				if(!othercreature.isDead){
					Attack (); //dimetrodon
				}
			} else if (coll.gameObject.tag == "Dino4") {
				steg_cs othercreature = coll.GetComponent<steg_cs> ();				
				
				if(!othercreature.isDead){
					Attack (); //stagasourus
				}
			} else if (coll.gameObject.tag == "Dino2") {
				brach_cs othercreature = coll.GetComponent<brach_cs> ();				
								
				if(!othercreature.isDead){
					Attack (); //brachiosaurus
				}
			} 

		}
	}
	
	//when collider exits tigger state	
	void OnTriggerExit(Collider coll){		//out of water
		if(coll.transform.name == "Water") {
			anim.speed = 1;
			onwater = false;			
		}
		
		// Leaving any dinosaur, live or dead, ends the attack.
		if (gameManager.IsPlaying () == true && !AI) {
			if (coll.gameObject.tag == "Dino1") {
				resetAttack();
			} else if (coll.gameObject.tag == "Dino2") {
				resetAttack ();
			} else if (coll.gameObject.tag == "Dino3") {
				resetAttack ();
			} else if (coll.gameObject.tag == "Dino4") {
				resetAttack ();
			} else if (coll.gameObject.tag == "Finish") {
				resetAttack ();
			}
		}
	}

	public void setDestination(Vector3 destination){	
		arrived = false;
		this.destination = destination;

		// Flattened to this height, so the target rotation is a turn about the vertical axis only.
		Vector3 flatDestination = destination;
		flatDestination.y = transform.position.y;		
		Vector3 moveBackVector = flatDestination - transform.position;

		//calculate quaternion value
		characterTargetRotation = Quaternion.LookRotation(moveBackVector);
	}

	public void StopMove(){
		// Only the destination moves. Update then measures a distance under 0.5 and sets arrived.
		destination = transform.position;
	}

	public bool Arrived(){
		if(arrived == true) 
			return true;
		else 
			return false;
	}	
	
	public void Attack(){
		if (gameManager.IsPlaying () == true) {
			attack = true;				
		}
	}

	public void resetAttack(){
		attack = false;
		if(AI == false)
			Debug.Log ("reset_attack-- " + tagName);
	}

	public void setTagName(string name){
		tagName = name;
	}

	public string getTagName(){
		return tagName;
	}

	//AI and PLAYER
	public void setAsPlayer(){
		// The player starts as arrived, so it stands until the first tap.
		arrived = true;
		AI = false;
		attack = false;	
	}
}
