/*
 * Drives the example level through Host.Run with the same typed commands as the console, checking
 * the GUI text each command returns, objects found in the scene, and the captured console output.
 * Each test gets a new instance whose constructor redirects the console and reloads the level.
 * Engine and input state are static, which is why the assembly attribute runs tests one at a time.
 * Static helpers find objects by name or tag, click through dialogs, aim at a world point and wait
 * frames until a condition holds. Items builds on Intro, so most tests start from a known point in
 * the story.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads the example's level and drives frames with typed commands, as a player would.
public class GameTests {
	/// <summary>
	/// Holds everything the game writes to the console, so tests can search it for log lines such
	/// as the hyper override or player dead messages.
	/// </summary>
	readonly StringWriter printed = new StringWriter();

	public GameTests () {
		// The redirect comes before Load, so output from its first frame is caught too.
		Console.SetOut(printed);
		Host.Load();
	}

	static string Run (string command) { return Host.Run(command); }
	/// <summary>
	/// 465,340 lies inside the next button the intro test sees at 435,332.5 sized 60x15.
	/// </summary>
	static string Next () { return Run("click 465 340"); }
	static GameObject Find (string name) { return Engine.scene.Find(obj => obj.name == name); }
	static GameObject[] Enemies () { return Engine.scene.FindAll(obj => obj.tag == "Enemy" && obj.active).ToArray(); }
	static Vector3 Position (string name) { return Find(name).transform.position; }
	static PlayerControl Player { get { return Find("Player").GetComponent<PlayerControl>(); } }
	static GameController Controller { get { return Find("GameController").GetComponent<GameController>(); } }

	/// <summary>
	/// Three clicks read the three intro conversations, after which the game is in finditems.
	/// </summary>
	static void Intro () {
		Next();
		Next();
		Next();
	}

	// Walks north over the gun, torch and scanner, then closes the distress dialog.
	static void Items () {
		Intro();
		Run("move 0 1 70");
		Next();
	}

	static void AimAt (GameObject target) {
		// The cursor goes from 400,300 at ten pixels per world unit, x to the right and z upward,
		// which is why z is subtracted.
		Vector3 d = target.transform.position - Position("Player");
		Run($"aim {400 + d.x * 10} {300 - d.z * 10}");
	}

	static void Until (Func<bool> done) {
		// At most 5000 single-frame waits, then the assert fails instead of the test looping
		// forever.
		for (int i = 0; i < 5000 && !done(); i++) {
			Run("wait");
		}
		Assert.True(done());
	}

	static float Yaw (Vector3 from, Vector3 to) {
		// Bearing in degrees from +z toward +x, shifted into 0 to 360: a target due +x gives 90,
		// one due -z gives 180.
		return (Mathf.Atan2(to.x - from.x, to.z - from.z) * Mathf.Rad2Deg + 360) % 360;
	}

	[Fact]
	public void StoryIntroPausesUntilThreeConversationsAreRead () {
		Assert.Contains("Box [305 252.5 190x95] turn 0 alpha 1 \"Where am I?!", Run("look"));
		Assert.Contains("Button [435 332.5 60x15] turn 0 alpha 1 \"next\"", Run("move 1 0 20"));
		// Time.timeScale is 0 during the intro, so 20 frames of input leave the player at x 0.
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0, Position("Player").x);
		Assert.Contains("It's so dark in here.", Next());
		Assert.Contains("I need to rest...", Next());
		Assert.DoesNotContain("Box", Next());
		Assert.Equal(GameController.GameState.finditems, Controller.gameState);
		Run("move 1 0 20");
		Assert.True(Position("Player").x > 1);
	}

	[Fact]
	public void CameraLooksDownFromTenAboveThePlayer () {
		Intro();
		Run("move 1 -1 20");
		Transform camera = Find("Camera").transform;
		Assert.Equal(0, Vector3.Distance(Position("Player") + Vector3.up * 10, camera.position), 3);
		Assert.Equal(-1, (camera.rotation * Vector3.forward).y, 3);
	}

	[Fact]
	public void PlayerWalksAtItsSpeedUntilAWallOrShutDoorAndAimsAtTheMouse () {
		Intro();
		Run("move 1 0 21");
		Assert.Equal(1.932f, Position("Player").x, 3);
		Run("move 0 1 120");
		// A wall or shut door stops the walk north between 4.4 and 4.5, well short of what 120
		// frames would cover.
		Assert.InRange(Position("Player").z, 4.4f, 4.5f);
		Assert.NotNull(Find("Scanner"));
		Run("move 1 0 150");
		Assert.InRange(Position("Player").x, 9.4f, 9.5f);
		Run("aim 700 300");
		// 300 pixels right of 400,300 turns the top to 90, and 200 pixels lower to 180, matching
		// Yaw.
		Assert.Equal(90, Find("Top").transform.eulerAngles.y, 2);
		Run("aim 400 500");
		Assert.Equal(180, Find("Top").transform.eulerAngles.y, 2);
	}

	[Fact]
	public void PickupsAreTakenAndOpenDoorOne () {
		Intro();
		string shown = Run("move 0 1 70");
		Assert.Contains("<distress signal found>", shown);
		Assert.Contains("\"Health:\\n100\"", shown);
		Assert.Contains("\"Gun Heat\\n0%\"", shown);
		Assert.Contains("\"radar\"", shown);
		Assert.False(Engine.scene.Exists(obj => obj.tag == "Gun" || obj.tag == "Torch" || obj.tag == "Scanner"));
		Assert.True(Find("Torch").active && Find("Gun").active);
		Assert.DoesNotContain("Box", Next());
		Run("move 0 1 60");
		Assert.True(Position("Player").z > 6);
	}

	[Fact]
	public void DoorsOpenOnlyWhenUnlockedAndCloseAgain () {
		DoorScript door = Controller.doorTwo.GetComponent<DoorScript>();
		door.Open();
		// Still locked, so after 20 frames the door has not moved from y 1.
		Run("wait 20");
		Assert.Equal(1, door.transform.position.y);
		door.UnLock();
		door.Open();
		Run("wait 300");
		Assert.InRange(door.transform.position.y, -30, -29);
		door.Close();
		Run("wait 600");
		Assert.Equal(1, door.transform.position.y, 1);
	}

	[Fact]
	public void ShootingAnEnemySparksHeatsTheGunAndStartsTheHyperOverride () {
		Items();
		Run("move 0 1 70");
		GameObject enemy = Enemies()[0];
		float before = Vector3.Distance(enemy.transform.position, Position("Player"));
		AimAt(enemy);
		Assert.Contains("\"Gun Heat\\n1%\"", Run("fire"));
		Assert.NotNull(Find("Bullet Trace"));
		Assert.True(Find("Muzzle Flash").active);
		Assert.Equal("gunshot", Find("Player").GetComponent<AudioSource>().playing.name);
		Assert.Equal(7.5f, Position("Blob Spark").x, 2);
		Assert.True(Vector3.Distance(enemy.transform.position, Position("Player")) > before - 0.02f); // pushed back about as far as it ran in
		Assert.Contains("Begin Hyper Override!", printed.ToString());
		Assert.Equal(5, Enemies().Length);
		Assert.All(Enemies(), obj => Assert.True(obj.GetComponent<EnemyScript>().hyper));
		Assert.Contains("sound track 2 from Music", Run("look"));
		Run("wait");
		Assert.Null(Find("Bullet Trace"));
		Assert.Contains("\"Gun Heat\\n0%\"", Run("wait 10"));
	}

	[Fact]
	public void GunDoesNotFireWithHeatAtOneOrLess () {
		Items();
		Run("aim 400 500");
		Run("fire 300");
		Assert.InRange(Player.gunHeat, 0.5f, 1.5f);
	}

	[Fact]
	public void EnemiesIdleFaceChaseAndDieAfterFiveHits () {
		Intro();
		GameObject enemy = Enemies()[0];
		Assert.Equal(3, Controller.enemyArray.Length);
		Run("wait 50");
		Assert.Equal(new Vector3(8, 0.2f, 14).ToString(), enemy.transform.position.ToString());
		Run("move 0 1 70");
		Next();
		Run("move 0 1 70");
		Assert.Equal(Yaw(enemy.transform.position, Position("Player")), enemy.transform.eulerAngles.y, 1);
		AimAt(enemy);
		Run("fire");
		// The enemy must close within 2.6 units before the last four shots.
		Until(() => Vector3.Distance(enemy.transform.position, Position("Player")) < 2.6f);
		AimAt(enemy);
		Run("fire 4");
		// Five hits in all remove the enemy from both the scene and the controller's array.
		Assert.DoesNotContain(enemy, Engine.scene);
		Assert.DoesNotContain(enemy, Controller.enemyArray);
		Assert.True(Controller.NewEnemiesAllowed());
		Controller.EnemyGreeted(Controller.enemyArray[0]);
		// Filling the array to 100 entries turns NewEnemiesAllowed off.
		while (Controller.enemyArray.Length < 100) {
			Controller.EnemyGreeted(new GameObject());
		}
		Assert.False(Controller.NewEnemiesAllowed());
	}

	[Fact]
	public void EnemiesHurtThePlayerUntilDeathAndReplayLoadsTheLevelAnew () {
		Items();
		Run("move 0 1 70");
		Run("move 1 1 36");
		Until(() => Player.health < 99);
		Assert.Contains("\"Health:\\n99\"", Run("wait"));
		Assert.Equal(Position("Player").x, Position("Blood Splatter").x, 2);
		Run("move -1 -1 20");
		float health = Player.health;
		Run("move -1 -1 20");
		// Backing away for 20 frames must raise health again.
		Assert.True(Player.health > health);
		Until(() => Find("Blood Splat") != null);
		AimAt(Enemies()[0]);
		Run("fire");
		Until(() => printed.ToString().Contains("player dead"));
		// The enemy within 3 units at death is taken as the killer, so the next check can show it
		// walking off.
		GameObject killer = Array.Find(Enemies(), obj => Vector3.Distance(obj.transform.position, Position("Player")) < 3);
		Run("wait 50");
		Assert.True(Vector3.Distance(killer.transform.position, Position("Player")) > 4); // enemies walk off
		Assert.Contains("\"white\"", Run("wait"));
		Until(() => Run("wait").Contains("\"GAME OVER\""));
		// This click loads the level again, shown by the first intro line and the player back at z
		// -4.
		Assert.Contains("Where am I?!", Run("click 400 325"));
		Assert.Equal(-4, Position("Player").z);
	}

	[Fact]
	public void StoryGoalsLeadThroughTheLevelSwitchToTheEscape () {
		Items();
		Run("move 0 1 95");
		Assert.Contains("Hey bud", Run("move -1 0 28"));
		Assert.Contains("you found your buddie", printed.ToString());
		Assert.Contains("I couldn't do it", Next());
		Assert.Contains("keep low", Next());
		Next();
		Run("move 1 0 28");
		Assert.True(Controller.doorTwo.transform.position.y < -1);
		Run("move 0 1 250");
		Assert.Contains("enter area 2", printed.ToString());
		Vector3 blood = Position("Blood Splat");
		Run("move 0 1 40");
		Assert.Contains("lighting turned ON\nswitch level", printed.ToString());
		Assert.Equal(100, Position("Player").x);
		// The level switch moves the player and the blood splat 100 units along x together.
		Assert.Equal(blood.x + 100, Position("Blood Splat").x, 3);
		Assert.Equal(2, Enemies().Length);
		Assert.Contains("sound track 4 from Music", Run("look"));
		string shown = Run("move 0 1 60");
		Assert.Contains("end!\ngame end", printed.ToString());
		Assert.True(Vector3.Distance(Enemies()[0].transform.position, Position("Player")) < 14);
		Assert.DoesNotContain("TextField", shown);
		Assert.Contains("\"ESCAPED\"", Run("wait 20"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void HudShowsHealthHeatAndTheRadarTurnedToTheGoal () {
		Items();
		foreach (int goal in new int[] { 0, 2 }) {
			Controller.onGoal = goal;
			Run("wait");
			GUI.Drawn radar = GUI.drawn.Find(item => item.text == "radar");
			float expected = Yaw(Position("Player"), Controller.goals[goal].transform.position);
			// The difference is folded into 0 to 360 so equal bearings written differently pass:
			// radar -90 against expected 270 gives -360, then 0.
			Assert.Equal(0, ((radar.angle - expected) % 360 + 360) % 360, 1);
		}
		Assert.Contains("\"Health:\\n100\"", Run("wait"));
		Assert.Contains("\"Gun Heat\\n0%\"", Run("wait"));
	}

	[Fact]
	public void MusicSwitchesAtOnceOrWhenTheTrackEndsAndRepeats () {
		MusicControl music = Find("Music").GetComponent<MusicControl>();
		// Splitting on the phrase and subtracting one counts the music sounds look reports:
		// exactly one at start.
		Assert.Equal(1, Run("look").Split("sound track").Length - 1);
		Assert.Contains("sound track 1 from Music at volume 1", Run("look"));
		music.setTrack(MusicControl.track.track2);
		Assert.Contains("sound track 2 from Music", Run("look"));
		// playTrack waits for the current track to end: track 2 is still heard after 140 frames
		// and track 3 by 160.
		music.playTrack(MusicControl.track.track3);
		Run("wait 140");
		Assert.Contains("sound track 2 from Music", Run("look"));
		Run("wait 20");
		Assert.Contains("sound track 3 from Music at volume 0.65", Run("look"));
		Run("wait 200");
		// 200 frames later track 3 is still heard, so it repeats.
		Assert.Contains("sound track 3 from Music", Run("look"));
	}

	[Fact]
	public void CallbacksAreCalledByName () {
		// Two words or an unknown name fall to the help text.
		Assert.StartsWith("commands:", Run("send Callback"));
		Assert.StartsWith("commands:", Run("send Nobody PlaySound"));
		Assert.Contains("Where am I?!", Run("send Callback PlaySound")); // the error is shown and the game goes on
		// The trailing word becomes PlaySound's argument, and look then shows the sound at volume
		// 0.3.
		Run("send Callback PlaySound 0.3");
		Assert.Contains("called back", printed.ToString());
		Assert.Contains("sound callback from Callback at volume 0.3", Run("look"));
		Run("send Callback ChangeToYellow");
		Assert.Contains("Callback [Untagged] at (-6, 1, -3) turned (0, 0, 0) colour (1, 0.92, 0.016, 1)", Run("look"));
	}
}
