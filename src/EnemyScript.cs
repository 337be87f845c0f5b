/*
 * Runs an enemy as a mode machine that is re-evaluated every frame: it wanders while unaware,
 * faces the player when near, chases when agitated, and charges faster within attack range.
 * Damage, the controller's hyper override or the hypergore state make it hyper, which keeps it out
 * of the calm modes. It registers and deregisters itself with the GameController.
 */
using UnityEngine;

public class EnemyScript : MonoBehaviour {

	GameController controller;
	PlayerControl player;
	
	enum modes { unaware, aware, agitated, attack, done };
	
	private float speed = 3;
	private int hits = 5;
	private float attackRange;
	public bool hyper = false;

	private modes mode;
	private float interestedRotation;
	private float interest;
	
	
	/// <summary>
	/// Every hit makes the enemy hyper, and the fifth hit kills it.
	/// </summary>
	public void AddDamage () {
		hits --;
		hyper = true;
		if (hits < 1) {
			Kill ();
		}
	}
	
	public void Kill () {
		// Deregistering first means the controller's list no longer holds this object once it is
		// destroyed.
		controller.EnemyDead(gameObject);
		Destroy(this.gameObject);
	}
	
	public void PlayerDead () {
		// Turning around and entering done makes the enemy walk away from the player every frame.
		transform.Rotate(Vector3.up * 180.0f);
		mode = modes.done;
	}

	// Use this for initialization
	void Awake () {
			
		controller = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
		this.attackRange = Random.Range(4, 3);
		SetNewInterest ();
	}
	
	void Start () {
		controller.EnemyGreeted(gameObject);
		transform.position = new Vector3(transform.position.x, 0.2f, transform.position.z);
		if (controller.hyperOverride) {
			hyper = true;
		}
	}
	
	void SetNewInterest () {
		interestedRotation = Random.Range(0, 360);
		// Random.Range on ints excludes the maximum, so the heading lasts 1, 2 or 3 seconds.
		interest = Random.Range(1, 4);
	}
	
	// Update is called once per frame
	void Update () {
		
		// A hyper enemy that is not already chasing, attacking or done is pushed into agitated.
		if (hyper && (mode != modes.agitated && mode != modes.attack && mode != modes.done)) {
			
			mode = modes.agitated;
	
		}
		
		if (controller.gameState == GameController.GameState.hypergore && !hyper && mode != modes.done) {
			mode = modes.agitated;
			hyper = true;
		}
		
		float distanceFromPlayer = Vector3.Distance(player.transform.position, transform.position);
		// Within 1.5 times attack range the enemy switches to attack from any mode except done.
		if (distanceFromPlayer < attackRange * 1.5f && mode != modes.done) {
			mode = modes.attack;
			hyper = true;
		}
		
		// Only calm enemies move between aware (within 15 units) and unaware, based on distance.
		if (!hyper && mode != modes.done){
			if (distanceFromPlayer < 15.0f) {
				mode = modes.aware;
			} else {
				mode = modes.unaware;
			}
		}
		
		switch (mode) {
		case modes.unaware:
			
			float direction = (interestedRotation - transform.eulerAngles.y)/12f;
			transform.eulerAngles = new Vector3 (0, direction, 0);
			
			interest += -Time.deltaTime;
			if (interest < 0.0f) {
				SetNewInterest ();
			}
			break;
		case modes.aware:
			
			FocusOnTarget ();
		
			break;
		
		case modes.agitated:
			speed = 2.7f;
			FocusOnTarget ();
			Move ();
		
			if (distanceFromPlayer < attackRange) {
				mode = modes.attack;
			}
			break;
			
		case modes.attack:
			speed = 4.2f;
			FocusOnTarget ();
			Move ();
			
			if (distanceFromPlayer > attackRange) {
				mode = modes.agitated;
			}
			break;
			
		case modes.done:
			
			transform.Translate(Vector3.forward * speed * Time.deltaTime);
			
			break;
			
		}
	}
	
	void FocusOnTarget () {
	
		Vector3 direction = player.transform.position - transform.position;
		
		// Atan2(x, z) gives the yaw from +z toward +x, which matches Unity's y rotation; a player
		// due +x gives 90 degrees.
		float angle = Mathf.Atan2(direction.x, direction.z);
		
		transform.eulerAngles = new Vector3(0, angle * Mathf.Rad2Deg, 0);
	}
	
	void Move () {
		// The enemy stops closing in once it is within 2.5 units of the player.
		if (Vector3.Distance(transform.position, player.transform.position) > 2.5) {
			transform.Translate(Vector3.forward * speed * Time.deltaTime);
		}
	}
	
}
