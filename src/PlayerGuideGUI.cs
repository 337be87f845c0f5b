using UnityEngine;

public class PlayerGuideGUI : MonoBehaviour {
	private GameController controller;
	public Texture2D radarTexture; //image used for showing marker
	public Vector2 size = new Vector2(64,64); //size of tecture
	private Vector2 pos = new Vector2(50,50); //position for showing the marker
	public float angle; //angle towards the goal, in degrees
	
	private Rect rect; //rect class used for drawing the texture
	private Vector2 pivot; //center of the rect
	private Vector3 pointer;
	// Use this for initialization
	void Start () {
		controller = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
		pointer = Vector3.zero;
		
		// Centres the rect on pos. With (50,50) and 64×64 it spans 18–82, and pivot equals pos. It
		// is computed once, so later changes to size or pos are ignored.
		rect = new Rect(pos.x - size.x *0.5f, pos.y - size.y * 0.5f, size.x, size.y);
		pivot = new Vector2(rect.xMin + rect.width *0.5f, rect.yMin + rect.height * 0.5f);
	}
	
	//update location
	void Update () {
		pointer = controller.GoalLocation();
		
		Vector3 localPos = pointer - transform.position;
		// Bearing from world +z towards +x, matching the clockwise rotation GUI uses.
		angle = Mathf.Atan2(localPos.x, localPos.z) * Mathf.Rad2Deg; //used for rotation of the texture
	}
	void OnGUI () {
		// Restoring the matrix keeps other GUI drawing unrotated.
		Matrix4x4 backupMatrix = GUI.matrix; //cache GUI.matrix
		GUIUtility.RotateAroundPivot(angle, pivot); //rotate
		GUI.DrawTexture(rect, radarTexture); //draw on screen.
		GUI.matrix = backupMatrix;  //reset GUI.matrix

	}
}
