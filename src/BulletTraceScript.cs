using UnityEngine;

public class BulletTraceScript : MonoBehaviour {
	private int frames = 0;
	
	// Update is called once per frame
	void Update () {
		frames ++;
		// Lives through one Update; the second Update destroys it, so the trace shows briefly.
		if (frames > 1) {
			Destroy(this.gameObject);
		}
	}
}
