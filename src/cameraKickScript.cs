/*
 * Shakes the object by jumping it to random points around its starting position for a few physics
 * steps, then snaps it back; cameraMove starts a shake and is ignored while one runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class cameraKickScript : MonoBehaviour {
	private GameObject go;
	private Vector3 moveVector = new Vector3(0, 0.02f, 0);
	private Vector3 basePos;
	private Vector3 currentPos;
	private Vector3 upPos;
	private Vector3 downPos;
	private bool move;
	private int counter;
	bool s1 = false;
	bool s2 = false;
	public static cameraKickScript cameraKickS;
	// Use this for initialization
	void Start () {
		cameraKickS = this;
		go = this.gameObject;
		moveVector = new Vector3(0, 0.02f + Random.Range(-0.01f,0.01f), 0);
		move = false;
		basePos = go.transform.position;
		currentPos = basePos;
		counter = 0;
	}
	
	public void cameraMove() {
		if (!move) {
			counter = 0;
			move = true;
			s1 = true;

			moveVector = new Vector3(0.01f + Random.Range(-0.02f,0.02f), 0.01f + Random.Range(-0.02f,0.02f), 0.01f + Random.Range(-0.02f,0.02f));
		}
	}
	
	void FixedUpdate () {
		if (move) {
			counter++;
			currentPos = Random.insideUnitSphere*0.2f+basePos;
			// counter reaches 6 on the sixth step, so five random offsets within 0.2 units show
			// before basePos returns.
			if (counter > 5) {
				move = false;
				currentPos = basePos;
			}
			go.transform.position = currentPos;
		}
	}
}
