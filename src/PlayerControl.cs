/*
 * Drives the player on each physics step. It moves the player from axis input, turns the upper
 * body toward the mouse, and fires a raycast gun that heats while shooting and cools otherwise.
 * Items are gained by touching pickups, or by coming within range in CheckItems, and each one
 * switches on its child object and HUD script; the GameController is told once all three are held.
 * Enemies that touch or stand near the player drain health through AddDamage, which also lays
 * blood decals, and the controller is told of death once. Goal triggers report their number to the
 * controller.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour {
	public GameObject bulletTracePrefab;
	public GameObject bulletSparkPrefab;
	public GameObject blobSparkPrefab;
	public GameObject bloodSplatPrefab;
	public GameObject bloodSplatterPrefab;
	public GameObject bloodContainer;
	public GameObject pickupGun;
	public GameObject pickupScanner;
	public GameObject pickupTorch;
	
	public float health{ //getter
		get { return _health;}
	}
	public float gunHeat{
		get { return _heat;}
	}
	
	private float speed = 4.6f;
	/// <summary>
	/// Heat counts down from 100 while firing, so 100 means a cool gun; the gun GUI shows 100 minus
	/// this value as the heat percentage.
	/// </summary>
	private float _health = 100f, _heat = 100f;
	private GameController controller;
	private GameObject top, torch, gun, muzzleFlash;
	/// <summary>
	/// alive stays true until health first drops below zero; readyToGo latches once all three items
	/// are held.
	/// </summary>
	private bool hasGun, hasTorch, hasScanner, readyToGo, alive = true;
	/// <summary>
	/// dropBloodCounter is the seconds left until the next blood droplet.
	/// </summary>
	private float damageHitCount, dropBloodCounter = 5f;
	
	public AudioClip gunSound; //sound for shooting
	private PlayerGuideGUI scannerScript; //gui script for showing where the guide is
	private PlayerHealthBar	healthScript; //gui script for health
	private PlayerGunGUI gunScript; //gui script for heat of gun
	// Use this for initialization
	void Start () {
		// Child objects are found by fixed path under this transform; the torch, gun and HUD
		// scripts start off and are switched on by their pickups.
		controller = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
		top = transform.FindChild("Top").gameObject;
		torch = transform.FindChild("Top/Torch").gameObject; torch.active = false;
		scannerScript = GetComponent<PlayerGuideGUI>(); 
		scannerScript.enabled = false; 
		healthScript = GetComponent<PlayerHealthBar>(); 
		healthScript.enabled = false;
		gunScript = GetComponent<PlayerGunGUI>(); 
		gunScript.enabled = false;
		
		gun = transform.FindChild("Top/Gun").gameObject;
		muzzleFlash = transform.FindChild("Top/Gun/Muzzle Flash").gameObject;
		gun.SetActiveRecursively(false);
		
		// Replaces any inspector value with a new empty object that becomes the parent of every
		// blood decal.
		bloodContainer = new GameObject();
		bloodContainer.name = "bloodContainer";
		
		GetComponent<AudioSource>().volume = 0.4f;
	}
	
	void OnCollisionEnter(Collision collision){ //collect objects
		// Pickups are matched by tag and destroyed on contact; CheckItems then grants any other
		// item in range and checks for the full set.
		switch (collision.gameObject.tag){
			case "Gun":
				Destroy(collision.gameObject);
				hasGun = true;
				gun.SetActiveRecursively(true);
				muzzleFlash.SetActiveRecursively(false);
				gunScript.enabled = true;
				CheckItems();
				break;
			case "Torch":
				Destroy(collision.gameObject);
				hasTorch = true;
				torch.active = true;
				CheckItems();
				break;
			case "Scanner":
				Destroy(collision.gameObject);
				hasScanner = true;
				scannerScript.enabled = true;
				healthScript.enabled = true;
				controller.FoundScanner();
				CheckItems();
				break;
			case "Enemy":
				AddDamage();
				break;
		}
	}
	void CheckItems(){ //ensure all items are collected
		float checkDistance = 1.58f; //roughly the threshold distance that collisions with objects occur
		
		// Each item is tested only while its flag is unset, so a pickup is never looked up again
		// once granted; this grants items by distance alone, without a collision.
		if (!hasGun){
			float distanceFromObject = Vector3.Distance(transform.position, pickupGun.transform.position);
			if (distanceFromObject < checkDistance){
				Destroy(pickupGun);
				hasGun = true;
				gun.SetActiveRecursively(true);
				muzzleFlash.SetActiveRecursively(false);
				gunScript.enabled = true;
			}
		}
		
		if (!hasTorch){
			float distanceFromObject = Vector3.Distance(transform.position, pickupTorch.transform.position);
			if (distanceFromObject < checkDistance){
				Destroy(pickupTorch);
				hasTorch = true;
				torch.active = true;
			}
		}
		
		if (!hasScanner){
			float distanceFromObject = Vector3.Distance(transform.position, pickupScanner.transform.position);
			if (distanceFromObject < checkDistance){
				Destroy(pickupScanner);
				hasScanner = true;
				scannerScript.enabled = true;
				healthScript.enabled = true;
				controller.FoundScanner();
			}
		}
		
		// The readyToGo latch keeps HasAllItems from being sent again on later calls.
		if (!readyToGo && hasGun && hasTorch && hasScanner){
			readyToGo = true;
			controller.HasAllItems();
		}
		
	}
	
	void checkEnemies(){ //ensure enemies are not colliding with player
		GameObject[] enemyArray = controller.enemyArray;
		foreach (GameObject enemy in enemyArray){
			float distanceFromObject = Vector3.Distance(transform.position, enemy.transform.position);
			// Each enemy within 3 units adds one AddDamage call per physics step, so two nearby
			// enemies drain health twice as fast.
			if (distanceFromObject < 3.0f){
				AddDamage();
			}
		}
	}
	
	void AddDamage(){ //add damage from collision
		// Damage scales with step length: at a 0.02 s step one call costs 0.06 health, against
		// 0.02 regained per step in FixedUpdate, a net loss of 0.04 per nearby enemy.
		_health += (-3 * Time.deltaTime);
		AddBloodSplatter();
		
		damageHitCount = 1;
		// The alive flag makes PlayerDead fire once and also stops FixedUpdate from doing any
		// further work.
		if (_health < 0 && alive){
			alive = false;
			controller.PlayerDead();
		}
	}
	
	void OnTriggerEnter(Collider other) {
		// Goals are matched by object name, and each trigger is destroyed so its goal is reported
		// only once; Goal Four also hides all three HUD scripts.
		switch (other.gameObject.name){
			case "Goal One Area":
				print("you found your buddie");
				controller.GoalReached(1);
				Destroy(other.gameObject);
				break;
			case "Goal Two Area":
				print("enter area 2");
				controller.GoalReached(2);
				Destroy(other.gameObject);
				break;
			case "Goal Three Area":
				print("lighting turned ON");
				controller.GoalReached(3);
				Destroy(other.gameObject);
				break;
			case "Goal Four Area":
				print("end!");
				controller.GoalReached(4);
				Destroy(other.gameObject);
				scannerScript.enabled = false;
				healthScript.enabled = false; gunScript.enabled = false;
				break;
			case "Enemy":
				AddDamage();
				break;
		}
			
	}
	
	// Called every physics step
	void FixedUpdate () {
		if (Time.timeScale == 0 || !alive){ //stop player when game pauses
			return;
		}
		
		if (!readyToGo){ //check items until all are found
			CheckItems();
		}
		
		checkEnemies(); //keep checking for enemies
		// Regains one health per second; one step can end slightly above 100 because no clamp
		// follows.
		if (_health < 100){ //increase health
			_health += Time.deltaTime;
		}
		
		// The clamp runs before this step's firing or cooling, so heat can leave 0 to 100 briefly
		// until the next step pulls it back.
		_heat = Mathf.Clamp(_heat, 0f, 100f); //clamp heat
		
		dropBloodCounter -= Time.deltaTime;
		if (dropBloodCounter < 0){
			AddBloodSplat(); //blood droplets
		}
		
		Vector3 dir; //screen mouse direction
		dir = Input.mousePosition;
		dir.x -= Screen.width/2;
		dir.y -= Screen.height/2;
		
		// Mouse offset from screen center sets the facing: straight above center gives
		// atan2(0,-y)+π = 2π, i.e. 360° toward +Z; directly right gives -π/2+π = π/2, i.e. 90°
		// toward +X.
		float mouseAngle = Mathf.Atan2(-dir.x, -dir.y) + Mathf.PI; //angle for player to face.
		
		//movement key input from player
		Vector3 movement = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
		GetComponent<CharacterController>().Move(movement * speed * Time.deltaTime);
		
		//rotate player
		Vector3 angleX = new Vector3(0, mouseAngle, 0);
		top.transform.eulerAngles = angleX * Mathf.Rad2Deg;
		
		//gun direction
		Vector3 bulletForce = new Vector3(Mathf.Sin(angleX.y), 0, Mathf.Cos(angleX.y));
		
		//shoot gun
		if (hasGun){
			// Fire1 must read exactly 1 and heat must be above 1 to fire; otherwise the flash is
			// hidden and the gun cools.
			if (Input.GetAxis("Fire1") == 1 && _heat > 1){
				// Toggling on every step makes the flash flicker while the trigger is held.
				muzzleFlash.SetActiveRecursively(!muzzleFlash.active);
				GameObject bulletTrace = (GameObject)Instantiate(bulletTracePrefab, gun.transform.position, top.transform.rotation);
				RaycastHit bulletHit = new RaycastHit();
				// The ray starts at the player's position, not the gun; sound, heat loss and hit
				// effects happen only when it hits something within 1000 units.
				if (Physics.Raycast (transform.position, bulletForce, out bulletHit, 1000)){
					GetComponent<AudioSource>().volume = Random.Range(0.3f, 0.5f);
					GetComponent<AudioSource>().pitch = Random.Range(0.8f, 1.2f);
					audio.PlayOneShot(gunSound);
					// At a 0.02 s step each shot costs 0.66 heat, so a full 100 lasts about 150
					// steps, or 3 seconds, of firing.
					_heat -= Time.deltaTime *33;
					
					// Stretches the trace along its local Z to the hit distance so it reaches the
					// impact point.
					bulletTrace.transform.localScale = new Vector3(1, 1, bulletHit.distance);
					switch(bulletHit.collider.tag){
						default:
							Instantiate(bulletSparkPrefab, bulletHit.point, top.transform.rotation);
							break;
						case "Enemy":
							Instantiate(blobSparkPrefab, bulletHit.point, top.transform.rotation);
							// Hit enemies are pushed along the shot direction, take damage, and
							// set the controller's hyperOverride.
							bulletHit.collider.rigidbody.AddForce(bulletForce.normalized *120f);
							bulletHit.collider.GetComponent<EnemyScript>().AddDamage();
							controller.hyperOverride = true; //make the buddie run.
							break;
					}
				}
			}else{
				muzzleFlash.SetActiveRecursively(false);
				if (_heat < 100){
					// Cooling speeds up as heat rises: at a 0.02 s step, heat 0 gains 130/600+0.02
					// ≈ 0.24 and heat 99 gains 229/600+0.02 ≈ 0.40.
					_heat += ((_heat + 130)/600) + Time.deltaTime;
				}
			}
		}
	}
	void ActionBullet(RaycastHit bulletHit){ //log what has been shot
		print(bulletHit.collider.tag + " "+bulletHit.collider.name);
	}
	void AddBloodSplat(){
		Vector3 heading = new Vector3( Random.Range(-0.1f, 0.1f), -1, Random.Range(-0.1f, 0.1f));
		RaycastHit bulletHit = new RaycastHit();
		Quaternion randomRotation = Quaternion.Euler(new Vector3(0, Random.Range(0, 360), 0));
		// Casts almost straight down with a small random tilt and places a randomly sized,
		// randomly turned droplet where the ray lands.
		if (Physics.Raycast (transform.position, heading, out bulletHit, 1000)){
			GameObject bloodSplat = (GameObject)Instantiate(bloodSplatPrefab, bulletHit.point, randomRotation);
			float scaleFactor = Random.Range(0.01f, 0.2f);
			bloodSplat.transform.localScale = new Vector3(scaleFactor, 1,scaleFactor);
			bloodSplat.transform.parent = bloodContainer.transform;
		}
		// The next delay shrinks with health: at 100 it is 0.3 to 1.2 seconds, at 50 it is 0.15 to
		// 0.6, so a wounded player bleeds more often.
		dropBloodCounter = Random.Range(0.3f, 1.2f) * (health/100);
	}
	
	void AddBloodSplatter(){
		RaycastHit bulletHit = new RaycastHit();
		Quaternion randomRotation = Quaternion.Euler(new Vector3(0, Random.Range(0, 360), 0));
		// Runs on every damage hit and places a larger splatter directly below the player.
		if (Physics.Raycast (transform.position, Vector3.down, out bulletHit, 1000)){
			GameObject bloodSplatter = (GameObject)Instantiate(bloodSplatterPrefab, bulletHit.point, randomRotation);
			float scaleFactor = Random.Range(1.5f, 0.7f);
			bloodSplatter.transform.localScale = new Vector3(scaleFactor, 1,scaleFactor);
			bloodSplatter.transform.parent = bloodContainer.transform;
		}
	}
}
