/*
 * Shakes the gate when the ball hits it, the way cameraKickScript shakes the camera: a few physics
 * steps at random points around its place, then back; gateMove is ignored while a shake runs.
 */
using UnityEngine;

public class gateScript : MonoBehaviour {
	private Vector3 basePos;
	private bool move;
	private int counter;
	public static gateScript gateS;

	void Start () {
		gateS = this;
		basePos = transform.position;
	}

	public void gateMove() {
		if (!move) {
			counter = 0;
			move = true;
		}
	}

	void FixedUpdate () {
		if (move) {
			counter++;
			transform.position = Random.insideUnitSphere*0.1f+basePos;
			if (counter > 5) {
				move = false;
				transform.position = basePos;
			}
		}
	}
}
