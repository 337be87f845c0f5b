// The level that Unity would load from the scene, built in code with what the scripts look up.
using UnityEngine;

public static class Level {
	/// <summary>
	/// Sets the world position before parenting, so a child keeps the position it is given and then
	/// moves with its parent.
	/// </summary>
	static GameObject Make (string name, string tag, Vector3 position, GameObject parent = null) {
		GameObject obj = new GameObject();
		obj.name = name;
		obj.tag = tag;
		obj.transform.position = position;
		if (parent != null) {
			obj.transform.parent = parent.transform;
		}
		return obj;
	}

	/// <summary>
	/// The localScale doubles as the collider's full extent in the physics used here, so size (5,
	/// 2, 1) reaches 2.5 each side on x, 1 on y and 0.5 on z.
	/// </summary>
	static GameObject Box (string name, string tag, Vector3 position, Vector3 size, bool trigger = false, GameObject parent = null) {
		GameObject obj = Make(name, tag, position, parent);
		obj.transform.localScale = size;
		obj.AddComponent<Collider>().isTrigger = trigger;
		return obj;
	}

	static GameObject Shown (string name, Vector3 position, GameObject parent = null) {
		GameObject obj = Make(name, "Untagged", position, parent);
		obj.AddComponent<Renderer>();
		return obj;
	}

	static GameObject Enemy (float x, float z, GameObject parent = null) {
		GameObject enemy = Box("Enemy", "Enemy", new Vector3(x, 0.2f, z), new Vector3(1, 2, 1), false, parent);
		enemy.AddComponent<Rigidbody>();
		enemy.AddComponent<EnemyScript>();
		return enemy;
	}

	/// <summary>
	/// A door is 5 wide at x 0, which exactly fills the gap between the wall halves that Build puts
	/// at the same z.
	/// </summary>
	static GameObject Door (float z) {
		GameObject door = Box("Door", "Untagged", new Vector3(0, 1, z), new Vector3(5, 2, 1));
		door.AddComponent<DoorScript>();
		return door;
	}

	/// <summary>
	/// A silent mono clip at 44100 Hz: 3 seconds gives 132300 samples, which AudioClip turns back
	/// into a length of 3.
	/// </summary>
	static AudioClip Clip (string name, float seconds) {
		return AudioClip.Create(name, (int) (seconds * 44100), 1, 44100, false);
	}

	// Two rooms and a hall, x -10 to 10, z -5 to 40: door one at z 5.5, door two at z 30.5; area B round x 100.
	public static void Build () {
		Texture2D white = new Texture2D(1, 1) { name = "white" };
		// The floor's top is at y -0.5 and it spans x -50 to 150, so it lies under both the rooms
		// and area B.
		Box("Floor", "Untagged", new Vector3(50, -1, 17), new Vector3(200, 1, 100));
		Box("Wall", "Untagged", new Vector3(-10.5f, 1, 17.5f), new Vector3(1, 2, 46));
		Box("Wall", "Untagged", new Vector3(10.5f, 1, 17.5f), new Vector3(1, 2, 46));
		Box("Wall", "Untagged", new Vector3(0, 1, -5.5f), new Vector3(22, 2, 1));
		Box("Wall", "Untagged", new Vector3(0, 1, 40.5f), new Vector3(22, 2, 1));
		// Each cross wall is two halves covering x -10 to -2.5 and 2.5 to 10, which leaves a
		// 5-wide gap at the centre for a door.
		foreach (float z in new float[] { 5.5f, 30.5f }) {
			Box("Wall", "Untagged", new Vector3(-6.25f, 1, z), new Vector3(7.5f, 2, 1));
			Box("Wall", "Untagged", new Vector3(6.25f, 1, z), new Vector3(7.5f, 2, 1));
		}

		GameObject music = Make("Music", "Music", Vector3.zero);
		MusicControl musicControl = music.AddComponent<MusicControl>();
		musicControl.clip1 = Clip("track 1", 3);
		musicControl.clip2 = Clip("track 2", 3);
		musicControl.clip3 = Clip("track 3", 3);
		musicControl.clip4 = Clip("track 4", 3);

		GameObject level = Make("Level", "Level", Vector3.zero);
		Make("SwitchPointA", "Untagged", new Vector3(0, 1, 0), level);
		Make("SwitchPointB", "Untagged", new Vector3(100, 1, 0), level);

		GameObject player = Make("Player", "Player", new Vector3(0, 1, -4));
		player.transform.localScale = new Vector3(1, 2, 1);
		PlayerControl playerControl = player.AddComponent<PlayerControl>();
		player.AddComponent<PlayerGuideGUI>().radarTexture = new Texture2D(64, 64) { name = "radar" };
		player.AddComponent<PlayerHealthBar>();
		player.AddComponent<PlayerGunGUI>();
		player.AddComponent<AudioSource>();
		player.AddComponent<CharacterController>();
		// Torch, gun and muzzle flash are placed in world coordinates just ahead of the player,
		// and moving the player carries this whole chain through Top.
		GameObject top = Shown("Top", player.transform.position, player);
		Shown("Torch", new Vector3(0, 1, -3.6f), top);
		GameObject gun = Shown("Gun", new Vector3(0.3f, 1, -3.5f), top);
		Shown("Muzzle Flash", new Vector3(0.3f, 1, -3.2f), gun);
		playerControl.gunSound = Clip("gunshot", 0.2f);
		// The pickups lie ahead of the player at z -1, 1 and 3, all in the first room before door
		// one.
		playerControl.pickupGun = Box("Gun", "Gun", new Vector3(0, 1, -1), new Vector3(0.5f, 0.5f, 0.5f));
		playerControl.pickupTorch = Box("Torch", "Torch", new Vector3(0, 1, 1), new Vector3(0.5f, 0.5f, 0.5f));
		playerControl.pickupScanner = Box("Scanner", "Scanner", new Vector3(0, 1, 3), new Vector3(0.5f, 0.5f, 0.5f));
		// Engine.Prefab takes each effect out of the scene so it runs no messages; components
		// added afterwards, as on the next line, are still copied by Instantiate.
		playerControl.bulletTracePrefab = Engine.Prefab(Shown("Bullet Trace", Vector3.zero));
		playerControl.bulletTracePrefab.AddComponent<BulletTraceScript>();
		playerControl.bulletSparkPrefab = Engine.Prefab(Shown("Bullet Spark", Vector3.zero));
		playerControl.blobSparkPrefab = Engine.Prefab(Shown("Blob Spark", Vector3.zero));
		playerControl.bloodSplatPrefab = Engine.Prefab(Shown("Blood Splat", Vector3.zero));
		playerControl.bloodSplatterPrefab = Engine.Prefab(Shown("Blood Splatter", Vector3.zero));

		GameController controller = Make("GameController", "GameController", Vector3.zero).AddComponent<GameController>();
		controller.player = player;
		// Goals are triggers, so a CharacterController passes into them and gets OnTriggerEnter:
		// one is in the hall, two are past door two and one is in area B.
		controller.goals = new GameObject[] {
			Box("Goal One Area", "Untagged", new Vector3(-4, 1, 10), new Vector3(2, 2, 2), true),
			Box("Goal Two Area", "Untagged", new Vector3(0, 1, 33), new Vector3(2, 2, 2), true),
			Box("Goal Three Area", "Untagged", new Vector3(0, 1, 38), new Vector3(2, 2, 2), true),
			Box("Goal Four Area", "Untagged", new Vector3(100, 1, 6), new Vector3(2, 2, 2), true)
		};
		controller.doorOne = Door(5.5f);
		controller.doorTwo = Door(30.5f);
		controller.conversationDialogPrefab = Engine.Prefab(Make("Dialog", "Untagged", Vector3.zero));
		controller.conversationDialogPrefab.AddComponent<DialogBox>();
		controller.whiteOutPrefab = Engine.Prefab(Make("White Out", "Untagged", Vector3.zero));
		// Both white-outs share the one white texture made at the start of Build.
		controller.whiteOutPrefab.AddComponent<WhiteOutDeath>().white = white;
		controller.whiteOutEndPrefab = Engine.Prefab(Make("White Out End", "Untagged", Vector3.zero));
		controller.whiteOutEndPrefab.AddComponent<WhiteOutFin>().white = white;

		// Two free enemies stand in the hall and one past door two; the Hyper Spawns B pair is
		// also in the hall, and the Hyper Spawns pair sits by area B.
		Enemy(8, 14);
		Enemy(-8, 24);
		Enemy(8, 36);
		controller.hyperSpawnsB = Make("Hyper Spawns B", "Untagged", Vector3.zero);
		Enemy(-8, 16, controller.hyperSpawnsB);
		Enemy(8, 26, controller.hyperSpawnsB);
		controller.hyperSpawns = Make("Hyper Spawns", "Untagged", Vector3.zero);
		Enemy(100, -12, controller.hyperSpawns);
		Enemy(92, -8, controller.hyperSpawns);

		Make("Camera", "Untagged", Vector3.zero).AddComponent<CameraControl>();

		GameObject callback = Shown("Callback", new Vector3(-6, 1, -3));
		callback.AddComponent<CallbackExample>();
		callback.AddComponent<AudioSource>().clip = Clip("callback", 1);
	}
}
