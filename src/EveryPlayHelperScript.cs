/*
 * Exposes Everyplay's start-recording, stop-recording and share-window calls as public methods
 * that UI buttons can invoke.
 */
using UnityEngine;

public class EveryPlayHelperScript : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}

	public void everyplayStart() {
		Everyplay.StartRecording();
	}
	public void everyplayStop() {
		Everyplay.StopRecording();
	}
	public void everyplayButtonClick() {
		Everyplay.Show();
	}
}
