using UnityEngine;

public class upDownMoveGameObjectScript : MonoBehaviour {

	public GameObject go; //the game object this script is attached to.
	
	private Vector3 basePos; //the initial position of the object.
	private Vector3 currentPos;
	private Vector3 upPos;
	private Vector3 downPos;
	
	private bool up; //is the object going up?
	private bool down; //is the object going down?
	
	private Vector3 moveVector = new Vector3(0, 0.02f, 0); //vector determining the movement speed.
	
	int wait; //how many frames will the object wait at the bottom position
	int counter; //counter for the wait above.
	
		// Use this for initialization
		void Start () {
			go = this.gameObject;
		
		moveVector = new Vector3(0, 0.02f+Random.Range(-.01f, .01f), 0);
		
			wait = Random.Range(50, 100);
		
			basePos=go.transform.position;
			currentPos=basePos;
			upPos = new Vector3(basePos.x, basePos.y+0.3f+Random.Range(-0.1f,0.1f), basePos.z);
			downPos = basePos;
		
			up=true;
			counter = 0;
	}
	
	void FixedUpdate () {
		if(up==true){
			currentPos=currentPos+moveVector;
			if(currentPos.y>=upPos.y){
				up=false;
				down=true;
				currentPos = upPos;
			}
		}
		else if(down==true){
			currentPos=currentPos-moveVector;
			if(currentPos.y<=downPos.y){
				down=false;
				currentPos = downPos;
			}
		}
		else{
			counter=counter+1;
			if(counter>wait){
				up=true;
				counter = 0;
			}
		}
		
		go.transform.position=currentPos;
	}
	
}
