/*
 * Walks a moving enemy to and fro between the two points of setMove, a little each physics step;
 * stopMove stops it where it stands.
 */
using UnityEngine;

public class moveEnemyGOScript : MonoBehaviour {
	private Vector3 fromPos;
	private Vector3 toPos;
	private float t;
	private float speed;
	private bool move;

	public void setMove(Vector3 from, Vector3 to) {
		fromPos = from;
		toPos = to;
		t = 0f;
		speed = 0.02f;
		move = true;
	}

	public void stopMove() {
		move = false;
	}

	void FixedUpdate () {
		if (move) {
			t += speed;
			if (t >= 1f || t <= 0f) {
				speed = -speed;
			}
			transform.position = fromPos + (toPos - fromPos) * t;
		}
	}
}
