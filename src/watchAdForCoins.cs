/*
 * Starts the Appodeal SDK with banner and rewarded video, shows or hides the banner from a saved
 * no-ads flag, and shows the watch-ad button while a rewarded video is ready. Either button click
 * mutes audio and shows the video. The SDK then calls back into this object, and the reward is
 * given only after both the finished and the closed callbacks have arrived. The reward is either
 * coins or a continued goal kick, chosen by forContinue.
 */
using UnityEngine;
using UnityEngine.UI;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

public class watchAdForCoins : MonoBehaviour, IRewardedVideoAdListener {

	public GameObject guiForButton;
	public Text buttonText;
	public gameScript gs;

	string appKey = string.Empty;
	bool forContinue;
	int eventNum;

	/// <summary>
	/// Start reads the same flag, so the banner also stays hidden on later launches.
	/// </summary>
	public static void buyNoAds(){
		PlayerPrefs.SetInt("noAds", 1);
		Appodeal.hide(8);

		Debug.Log (" buyNoAds ");
		
	}
	
	// Use this for initialization
	void Start () {
		Appodeal.disableLocationPermissionCheck();

		// Registering before initialize lets the rewarded video callbacks reach this object.
		Appodeal.setRewardedVideoCallbacks(this);

		appKey = dataScript.AndroidAppKey;

		Appodeal.disableNetwork("mailru");
		Appodeal.disableNetwork("facebook");
		Appodeal.disableNetwork("startapp");
		Appodeal.disableNetwork("yandex");
		Appodeal.disableNetwork("liverail");

		Appodeal.initialize(appKey, Appodeal.BANNER | Appodeal.REWARDED_VIDEO);

		if(PlayerPrefs.GetInt("noAds",0)==1)
				Appodeal.hide(8);
		else
				Appodeal.show(8);

	}
	
	// Update is called once per frame
	void Update () {

		if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO)) {
			// With a minTimeToAd of five minutes and the last ad three minutes ago, the button
			// stays hidden.
			if(dataScript.lastAdDateTime<System.DateTime.Now.Subtract(dataScript.minTimeToAd)){
				guiForButton.SetActive(true);
				buttonText.text = "Watch Ad for "+ dataScript.coinsForAd+" "+dataScript.coinNameString;
			}else
				guiForButton.SetActive(false);
		} else {
			guiForButton.SetActive(false);
		}



	}

	public static bool isLoadedAd(){
		return Appodeal.isLoaded(Appodeal.REWARDED_VIDEO);
	}

	public void watchAdButtonClick(){

		if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO)) {
			forContinue=false;
			eventNum=0;
			Debug.Log(" watchAdButtonClick tapp ");
			dataScript.startShowAd();
			Appodeal.show(Appodeal.REWARDED_VIDEO, "rewarded_video");
			// Audio is muted while the video plays and restored in the callbacks.
			AudioListener.volume = 0;
		}
	}

	public void adForContinueButtonClick(){
		
		if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO)) {
			forContinue=true;
			eventNum=0;

			Debug.Log(" adForContinueButtonClick tapp ");
			dataScript.startShowAd();
			Appodeal.show(Appodeal.REWARDED_VIDEO, "rewarded_video");
			AudioListener.volume = 0;

		}
	}
	
	public void onRewardedVideoLoaded() {print("Rewarded Video loaded"); }
	public void onRewardedVideoFailedToLoad() {print("Rewarded Video failed"); }
	public void onRewardedVideoShown() {print("Rewarded Video opened"); }
	public void onRewardedVideoClosed() {

		print("Rewarded Video closed"); 
		AudioListener.volume = 1;
		// Each callback adds one: finished gives 1, closed gives 2, and then the reward is paid.
		// Closing without finishing leaves 1, and no reward is given.
		eventNum++;
		getReward();
	}
	public void onRewardedVideoFinished(int amount, string name) {

		print("Rewarded Video Finished"); 
		Debug.Log ("Rewarded Video Reward: " + amount + " " + name); 

		eventNum++;
		getReward();
	}

	public void getReward(){
		Debug.Log ("getReward " + eventNum); 
		if (eventNum == 2) {
			AudioListener.volume = 1;
			if(forContinue){
				dataScript.gs.newGoalKick(true);
			}else{
				dataScript.addCoins(dataScript.coinsForAd);
			}
		}
	}

}
