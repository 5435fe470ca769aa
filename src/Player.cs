/*
 * Moves a player through a CharacterController, reading inputs named by player number. Update
 * handles the fall reset and bazooka toggle, then MovementControls runs jumping, turning,
 * attacking and gravity. Jumps and attacks are delayed with Invoke, so Jump and Hit act after
 * their animations start.
 */
using UnityEngine;

public class Player : MonoBehaviour {
	
	public float moveSpeed = 7;
	public float gravity = 6;
	public float jump = 3;
	public float hitPower = 100;
	public int playernum = 1;
	
	private Vector3 moveDir = Vector3.zero;
	
	private CharacterController controller;
	private Animator animator;
	
	public GameObject bazookaPrefab;
	public GameObject hand;
	private bool hitting;
	
	private int jumpState;
	private float jumpCharge;
	
	private bool bazooka;
	
	private GameObject launcher;
	
	public GameObject rocket;
	
	void Start () {
		controller = GetComponent<CharacterController>();
		animator = GetComponent<Animator>();
	}
	
	
	void Update () {
		if (transform.position.y < -25) {
			transform.position = new Vector3(1.4f, 0.5f, 2.2f);
		}
		
		// Input names join the player number and a suffix, so player 2's toggle reads button P2R.
		if (Input.GetButtonDown("P"+playernum+"R")) {
			bazooka = !bazooka;
			
			if (bazooka) {
				EquipBazooka();
			} else {
				UnequipBazooka();
			}
			
			animator.SetBool("bazooka",bazooka);
		}
		
		MovementControls();
		
				
	}
	
	void EquipBazooka() {
		launcher = Instantiate(bazookaPrefab) as GameObject;
		launcher.transform.parent = hand.transform;
		launcher.transform.localPosition = new Vector3(0.0055f,-0.017f,0.0068f);
		launcher.transform.localRotation = Quaternion.Euler(new Vector3(330,-3.6f,279.9f));
	}
	
	/// <summary>
	/// Drops the held launcher as a loose physics object; equipping again spawns a new one.
	/// </summary>
	void UnequipBazooka() {
		launcher.transform.parent = null;
		launcher.AddComponent<Rigidbody>();
		launcher.rigidbody.mass = 4;
		launcher.GetComponent<BoxCollider>().enabled = true;
	}
	
	void MovementControls() {
		
		if (controller.isGrounded) {
			// On the first grounded frame after Jump, state 2 only resets to 0 and leaves moveDir
			// alone, so the new upward speed is not wiped before the controller moves.
			if (jumpState != 2) {
				moveDir = Vector3.zero;
				if (Input.GetButton("P"+playernum+"J") && controller.isGrounded) {
					// Pressing sets the charge to jump, and holding adds 3 per second until Jump
					// fires 0.4 seconds later, giving about 3 + 1.2 = 4.2.
					if (jumpCharge == 0) {
						animator.SetTrigger("jump");
						Invoke("Jump", 0.4f);
						jumpState = 1;
						jumpCharge = jump;
					} else {
						jumpCharge += Time.deltaTime*3f;
					}
				}
			} else {
				jumpState = 0;
			}
		}
		
		Vector3 inputVec = new Vector3(-Input.GetAxis("P"+playernum+"V"),0,-Input.GetAxis("P"+playernum+"H"));
		if (inputVec.magnitude > 1f)
			inputVec = inputVec.normalized;
		
		moveDir.x = inputVec.x;
		moveDir.z = inputVec.z;
		
		
		animator.SetFloat("speed",inputVec.magnitude);
		
		
		if (inputVec.magnitude > 0) {
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(inputVec),Time.deltaTime*5f);
		}
		
		if (controller.isGrounded) {
			animator.SetBool("air", false);
		}
		if (!controller.isGrounded) {
			animator.SetBool("air", true);
		}
		
		// The hitting flag, cleared by Unhit after 0.6 seconds, allows one attack per 0.6 seconds;
		// the effect lands at 0.1 seconds.
		if (Input.GetButtonDown("P"+playernum+"A") && !hitting) {
			hitting = true;
			if (!bazooka)
				animator.SetTrigger("hit");
			Invoke("Hit", 0.1f);
			Invoke("Unhit", 0.6f);
		}
		
		moveDir.y -= gravity * Time.deltaTime;
		animator.SetFloat("yvel", moveDir.y);
		controller.Move(moveDir * moveSpeed * Time.deltaTime);
	}
	
	void Jump() {
		moveDir.y += jumpCharge;
		jumpState = 2;
		jumpCharge = 0;
	}
	
	void Hit() {
		
		if (bazooka) {
			Instantiate(rocket, launcher.transform.position + new Vector3(0,0.5f,0),launcher.transform.rotation);
		} else {		
			// The melee sphere, radius 1, sits 2 units ahead and 2 up; each collider in it is
			// pushed forward and sent a Melee message, which Breakable handles.
			Vector3 pos = transform.position + transform.forward * 2 + new Vector3(0,2,0);
			float radius = 1;
			Collider[] cols = Physics.OverlapSphere(pos, radius);
			foreach (Collider col in cols) {
				if (col.rigidbody) {
					col.rigidbody.AddForce(transform.forward * hitPower);
				}
				col.SendMessage("Melee", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	void Unhit() {
		hitting = false;
	}
}
