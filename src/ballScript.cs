/*
 * Sends the ball's physics contacts to the scene's gameScript based on the touched object's name.
 * Walls, enemies and the gate count on collision, and coins and the goal count as triggers, with
 * sounds for kicks and coins.
 */
using UnityEngine;

public class ballScript : MonoBehaviour {
	public gameScript gs;
	// Use this for initialization
	void Start ()
	{
		gs = FindObjectOfType (typeof(gameScript)) as gameScript;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision c ) {
		if (c.gameObject.name.Contains("wall")) {
			gs.ballHitWall();
		}else
		if (c.gameObject.name.Contains("enemy")) {
			gs.ballHitEnemy();	
			soundScript.playSound(soundScript.soundTypes.kick);
			// Enemies whose names also contain "move" skip their child animation.
			if (!c.gameObject.name.Contains("move"))
			{
			c.gameObject.GetComponentInChildren<Animation>().Play();
			}
		}
		else if(c.gameObject.name.Contains("kapu")){
			gateScript.gateS.gateMove();
		}
	}
	void OnTriggerEnter(Collider c) {
		if (c.gameObject.name.Contains("coin")) {
			gs.getCoin();
			soundScript.playSound(soundScript.soundTypes.coin);
		}else if (c.gameObject.name.Contains("goal")) {
			gs.ballGoal();
		}
	}
}
