/*
 * Fades an image over the screen and back, switching which queued objects are active at full
 * cover; fadeNow queues them and starts the cycle, and a counter of -1 means idle.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class faderScript : MonoBehaviour {
	
	private const int max = 50;
	
	public Image faderImg;
	Color fadeColor = new Color(0.4f, 0.4f, 0.5f);
	static List<GameObject>  toFalse;
	static List<GameObject>  toTrue;
	
	static int counter = -1;
	
	void Awake() {
		counter = -1;
		toFalse = new List<GameObject>();
		toTrue = new List<GameObject>();
		faderImg.gameObject.SetActive(false);
	}

	/// <summary>
	/// Without plus, the lists replace the queues and restart the fade; with plus, they are
	/// appended and a running fade continues.
	/// </summary>
	public static void fadeNow(List<GameObject> t, List<GameObject> f, bool plus = false)
	{
		if (plus && toFalse!=null)
		{
			if (f.Count != 0)
				toFalse.AddRange(f);
			if (t.Count != 0)
				toTrue.AddRange(t);
			if (counter == -1)
				counter = 0;
		}else
		{
			toFalse = f;
			toTrue = t;
			counter = 0;
		}
	}
	
	void FixedUpdate() {
		if (counter != -1) {
			counter++;
			faderImg.gameObject.SetActive(true);
			// With max at 50, counter 10 gives alpha 0.4 while rising, and counter 40 gives 0.4
			// while falling.
			if (counter < max/2) {
				faderImg.color = new Color(fadeColor.r, fadeColor.g, fadeColor.b, counter*1f/(max/2));
			}else {
				faderImg.color = new Color(fadeColor.r, fadeColor.g, fadeColor.b, ((max)-counter)*1f/(max/2));
			}
			if (counter == (max) / 2) {
				foreach(GameObject g in toFalse) {
					g.SetActive(false);
				}
				foreach(GameObject g in toTrue) {
					g.SetActive(true);
				}
			}
			if (counter > max)
			{
				faderImg.gameObject.SetActive(false);
				counter = -1;
			}
		}
	}
}
