/*
 * Each frame forces a fixed world rotation and, if pos is set, keeps the object half a unit above
 * its parent.
 */
using UnityEngine;

public class ProjectorPosition : MonoBehaviour {
	Vector3 directionVector;
	public Vector3 origRotation;
	public bool pos = false;
	// Use this for initialization
	void Start () {
		directionVector = new Vector3(0,0.5f,0);
	}
	
	// Update is called once per frame
	void Update () {
		transform.rotation = Quaternion.Euler(origRotation);
		if (pos)
			transform.position = transform.parent.position + directionVector;
	}
}
