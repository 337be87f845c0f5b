/*
 * Runs the story as a state machine. gameStateCheck advances gameState one step and often opens a
 * dialog, which pauses time until DialogBox reports that it closed; DialogClosed then calls
 * gameStateCheck again, so dialogs chain. FoundScanner, GoalReached and HasAllItems move the state
 * forward from outside, and along the way doors unlock, the music changes and the player is moved
 * between level sections. It also keeps the registry of live enemies that EnemyScript adds itself
 * to and removes itself from. That registry is used to flag enemies as hyper, to notify them of
 * the player's death and to clear them on the level switch.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameController : MonoBehaviour {

	public enum GameState {
			begin, intro1, intro2, intro3, finditems, distress, search, buddi1, buddi2, buddi3, area2, powerswitch, lightson, hypergore
	}
	
	public GameState gameState;
	public int onGoal;
	
	public GameObject[] goals;
	public GameObject player;
	public GameObject conversationDialogPrefab;
	public GameObject whiteOutPrefab;
	public GameObject whiteOutEndPrefab;
	private GameObject instanceOfEnd;
	
	public GameObject doorOne;
	public GameObject doorTwo;
	
	private int conversation;
	private string[] conversations;
	
	private List<GameObject> enemyList;

	public GameObject hyperSpawns;
	public GameObject hyperSpawnsB;
	
	public bool _hyperOverride = false;
	
	private int maxEnemyCount = 100;
	
	private MusicControl musicControl;
	
	
	public Vector3 GoalLocation () {
		// onGoal indexes goals directly; gameStateCheck and GoalReached set it to 1, 2 and 3 as
		// the story advances.
		return goals[onGoal].transform.position;
	}
	
	public bool hyperOverride {
		get {
	    return _hyperOverride;
		}
		set {
		    // The side effects run only when the value changes: they activate the second spawn
		    // group, make every registered enemy hyper and switch the music to track2 at once.
		    if (_hyperOverride != value) {
		        print("Begin Hyper Override!");
		        _hyperOverride = value;
		        hyperSpawnsB.SetActiveRecursively(true);
				
				foreach (GameObject enemy in enemyList) {
					enemy.GetComponent<EnemyScript>().hyper = true;
				}
				musicControl.setTrack(MusicControl.track.track2);
		    }
		}
	}
	
	public GameObject[] enemyArray{
	    // ToArray builds a new array, so callers who change it leave the registry untouched.
	    get{return enemyList.ToArray();}
	}
	
	void Awake() {
		gameState = GameState.begin;
		
		enemyList = new List<GameObject>();
		// Both spawn groups start out inactive; hyperOverride and GoalReached(3) turn them on.
		hyperSpawns.SetActiveRecursively(false);
		hyperSpawnsB.SetActiveRecursively(false);
		
		conversations = new string[7];
		conversations [0] = "Where am I?!\n What happened to the others? ARGH! What's happened to my legs?!";
		conversations [1] = "It's so dark in here. Where's my gun and scanner? Hang on, my flashlight should be around here.";
		conversations [2] = "I need to rest... \n No! I need to escape...";
		conversations [3] = "<distress signal found>\n<new location added to scanner>";
		conversations [4] = "Hey bud, you found the exit door but it doesn't work.\n I tried to get it working but...";
		conversations [5] = "...I couldn't do it...however I've managed to add the location of the operation box to our scanners...";
		conversations [6] = "but keep low, there is something out there...I don't know what it is... but shooting at them wasn't the best idea...";
		musicControl = GameObject.FindGameObjectWithTag("Music").GetComponent<MusicControl>();
		
		// The state starts at begin, so this opens the first dialog at once and starts the intro
		// chain.
		gameStateCheck();
	}
	
	public void EnemyGreeted (GameObject newEnemy) {
		
		// A repeat greet is ignored, so each enemy appears in the list only once.
		if (enemyList.Contains(newEnemy)) {
			return;
		}
		
		enemyList.Add(newEnemy);
	
	}
	
	public void EnemyDead(GameObject deadEnemy) {
		
		enemyList.Remove(deadEnemy);
   
	}
	
	public bool NewEnemiesAllowed () {
		
	    // Returns true while fewer than 100 enemies are registered.
	    return (enemyList.Count < maxEnemyCount);
	}
	
	public void PlayerDead() {
		print("player dead");
		foreach (GameObject enemy in enemyList) {
			enemy.GetComponent<EnemyScript>().PlayerDead();
		}
	
		Instantiate(whiteOutPrefab);
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void StartConversation (int convNumber) {
	
		// A timeScale of zero freezes time-scaled movement until DialogClosed restores it; OnGUI
		// keeps running, so the dialog stays usable.
		Time.timeScale = 0.0f;
		GameObject instanceOfDialog;
		
		instanceOfDialog = (GameObject) Instantiate(conversationDialogPrefab, this.transform.position, this.transform.rotation);
		instanceOfDialog.GetComponent<DialogBox>().SetText(conversations[convNumber]);
		
		
		 
	}
	
	public void DialogClosed () {
		
		Time.timeScale = 1.0f;
		// Advancing the state on close is what chains the dialogs. The state goes from begin to
		// intro1 with dialog 0; closing it moves to intro2 with dialog 1, then to intro3 with
		// dialog 2, then to finditems with no dialog.
		gameStateCheck();
	}
	
	public void FoundScanner () {
		gameState = GameState.distress;
		gameStateCheck ();
	}
	
	public void HasAllItems () {
		doorOne.GetComponent<DoorScript>().UnLock();
		doorOne.GetComponent<DoorScript>().Open();
	}
	
	public void GoalReached (int num) {
		switch (num) {
		
		case 1: 
			gameState = GameState.buddi1;
			gameStateCheck();
			musicControl.playTrack(MusicControl.track.track3);
			break;
		case 2: 
			gameState = GameState.area2;
			gameStateCheck();
			break;
		case 3:
			print ("switch level");
			foreach (GameObject enemy in enemyList) {
				Destroy(enemy);
			}
			enemyList= new List<GameObject>();
			hyperSpawnsB.SetActiveRecursively(false);
			musicControl.setTrack(MusicControl.track.track4);
			
			player.transform.position = GameObject.FindGameObjectWithTag("Level").transform.FindChild("SwitchPointB").position;
			// The blood container is moved by the same offset that separates SwitchPointB from
			// SwitchPointA, which keeps it in step with the player's jump.
			player.GetComponent<PlayerControl>().bloodContainer.transform.position = player.GetComponent<PlayerControl>().bloodContainer.transform.position - GameObject.FindGameObjectWithTag("Level").transform.FindChild("SwitchPointA").position + GameObject.FindGameObjectWithTag("Level").transform.FindChild("SwitchPointB").position;
			hyperSpawns.SetActiveRecursively(true);
			onGoal = 3;
			// gameStateCheck then moves lightson straight on to hypergore with no dialog, and
			// enemies pick this up in their per-frame check.
			gameState = GameState.lightson;
			gameStateCheck();
			break;
		case 4:
			print ("game end");
			gameEnd();
			
			
			break;
		}
	}
	
	void gameEnd () {
		// This guard means repeated goal-4 triggers create only one end overlay.
		if (instanceOfEnd == null) {
			instanceOfEnd = (GameObject) Instantiate(whiteOutEndPrefab);
		
			
		}
	}
	
//AKA the story sequencer
	void gameStateCheck () {
		// Each call moves the state at most one step. finditems and search have no case, so they
		// stay put until FoundScanner or GoalReached change gameState.
		switch (gameState) {
		case GameState.begin:
			gameState = GameState.intro1;
	    	StartConversation(0);
			break;
		case GameState.intro1:
			gameState = GameState.intro2;
	    	StartConversation(1);
			break;
		case GameState.intro2:
			gameState = GameState.intro3;
	    	StartConversation(2);
			break;
		case GameState.intro3:
			gameState = GameState.finditems;
			break;
		case GameState.distress:
			gameState = GameState.search;
			StartConversation(3);
			break;
		case GameState.buddi1:
			// Goal 1 starts this chain, and each dialog close moves it on. From buddi1, dialog 4
			// plays and the state moves to buddi2. buddi2 sets onGoal to 1 and shows dialog 5.
			// buddi3 shows dialog 6 and opens door two. area2 then sets onGoal to 2 without a
			// dialog.
			gameState = GameState.buddi2;
			StartConversation(4);
			break;
		case GameState.buddi2:
			gameState = GameState.buddi3;
			onGoal = 1;
			StartConversation(5);
			break;
		case GameState.buddi3:
			gameState = GameState.area2;
			StartConversation(6);
			doorTwo.GetComponent<DoorScript>().UnLock();
			doorTwo.GetComponent<DoorScript>().Open();
			
			break;
		
		case GameState.area2:
			onGoal = 2;
			gameState = GameState.powerswitch;
			
			break;
		case GameState.powerswitch:
			gameState = GameState.lightson;
			break;
		case GameState.lightson:
			gameState = GameState.hypergore;
			break;
		case GameState.hypergore:
			print ("HYPER GORE DONE!");
			// This runs when gameStateCheck is called while the state is already hypergore, and it
			// switches off the first spawn group.
			hyperSpawns.SetActiveRecursively(false);
			break;
		}
	}
	
	
}
