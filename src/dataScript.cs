/*
 * Holds the game's shared state in static fields and saves it with PlayerPrefs: coins, the sound
 * setting, and the times an ad and a free gift were last shown. Awake runs on an object kept
 * across scene loads. It finds the scene's main scripts and UI, loads saved values and fills the
 * coin label, so the static members that touch coinText need it to have run first. Button handlers
 * open social pages and play a click sound.
 */
using UnityEngine;
using Soomla.Store;
using UnityEngine.UI;
using System;
using System.Globalization;

public class dataScript : MonoBehaviour {

	
	public static gameScript gs;
	public static inappScript iapp;
	public static cameraKickScript camQuake;

	public static string iOSAppKey = "YOUR_IOS_APP_KEY";
	public static string AndroidAppKey = "YOUR_ANDROID_APP_KEY";
	public static string unlockAllTeamAndNoAdsInApp = "com.pelrevel.soccerhero.allteam";
	public static string tutorialText = "Swipe your finger on the line";
	public static string shareText = "I already started the training with my team for the EB 2k16, are you ready? Join now! #madewithunity #2k16 #eb";

	public static string[] soccerJerseyNames = new string[]{
		"Algeria",
		"Belgium",
		"Brazil",
		"Colombia",
		"Costa Rica",
		"Croatia",
		"Eeuu",
		"England",
		"France",
		"Germany",
		"Greece",
		"Hungary",
		"Italy",
		"Ivory Coast",
		"Japan",
		"Mexico",
		"Portugal",
		"Russia",
		"Spain",
		"Switzland"
	};

	
	
	/// <summary>
	/// Current balance, loaded in Awake and written back to PlayerPrefs by addCoins.
	/// </summary>
	public static int coins;
	public static Text coinText;
	public static string coinNameString = "coins";
	
	public void facebookButtonClick() {
		Application.OpenURL("http://quarora.com/facebook");
		soundScript.playSound(soundScript.soundTypes.click);
	}
	public void twitterButtonClick() {
		Application.OpenURL("http://quarora.com/twitter");
		soundScript.playSound(soundScript.soundTypes.click);
	}
	public void youtubeButtonClick() {
		Application.OpenURL("http://quarora.com/youtube");
		soundScript.playSound(soundScript.soundTypes.click);
	}
	public void gameCenterButtonClick() {
		soundScript.playSound(soundScript.soundTypes.click);
	}
	public void moreGamesButtonClick() {
		moreGamesGO.SetActive(true);
		soundScript.playSound(soundScript.soundTypes.click);
	}

	public static void gameCenterReportScore(int score) {
	}
	
	public static void sendDataToGameCenter(bool bestScoreChanged) {
	}

	/// <summary>
	/// Loaded from PlayerPrefs in Awake and set to the current time by startShowAd and
	/// startShowFreeGift.
	/// </summary>
	public static DateTime lastAdDateTime;
	public static DateTime lastFreeGiftDateTime;

	public static TimeSpan minTimeToAd = new TimeSpan(0,1,0);
	public static int coinsForAd = 75;

	public static TimeSpan minTimeToFreeGift = new TimeSpan(0,30,0);
	public static int coinsForPrize = 100;
	
	public static int coinsAtStartGame = 0;

	public static GameObject moreGamesGO;
	
	void Awake() {
		moreGamesGO = GameObject.FindGameObjectWithTag("moreGamesGO");
		// The object is found before it is hidden, because a tag lookup does not return inactive
		// objects.
		moreGamesGO.SetActive(false);

		gs = FindObjectOfType(typeof(gameScript)) as gameScript;
		camQuake = FindObjectOfType(typeof(cameraKickScript)) as cameraKickScript;
		iapp = FindObjectOfType(typeof(inappScript)) as inappScript;
		DontDestroyOnLoad(this.transform.gameObject);
		coins = PlayerPrefs.GetInt("coins",coinsAtStartGame);
		coinText = GameObject.FindGameObjectWithTag("coinText").GetComponent<Text>();

		// When no time has been saved, a fixed past date is parsed instead.
		lastAdDateTime = DateTime.Parse(PlayerPrefs.GetString("lastAdTime","2015-01-01"), CultureInfo.InvariantCulture);
		lastFreeGiftDateTime = DateTime.Parse(PlayerPrefs.GetString("lastFreeGiftTime","2015-01-01"), CultureInfo.InvariantCulture);
		coinTextRefresh();
	}

	/// <summary>
	/// Defaults to on; the setter only stages the value, since there is no PlayerPrefs.Save call
	/// here.
	/// </summary>
	public static bool soundOnBool {
		get {
			return PlayerPrefs.GetInt("soundOn",1) == 1;
		}
		set {
			PlayerPrefs.SetInt("soundOn", (value ? 1:0));
		}
	}

	public static void startShowAd() 
	{
		lastAdDateTime = DateTime.Now;
		PlayerPrefs.SetString("lastAdTime",lastAdDateTime.ToString(CultureInfo.InvariantCulture));
		PlayerPrefs.Save();
	}
	
	public static void startShowFreeGift()
	{
		lastFreeGiftDateTime = DateTime.Now;
		PlayerPrefs.SetString("lastFreeGiftTime",lastFreeGiftDateTime.ToString(CultureInfo.InvariantCulture));
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// This only compares: with 75 coins a price of 100 returns false, and nothing is deducted.
	/// </summary>
	public static bool canBuyThis(int c) {
		if (coins >= c)
			return true;
		else
			return false;
	}
	
	/// <summary>
	/// A negative count spends coins; the new total is saved at once and shown on the label.
	/// </summary>
	public static void addCoins(int count)
	{
		coins += count;
		PlayerPrefs.SetInt("coins", coins);
		PlayerPrefs.Save();
		
		coinTextRefresh();

	}
	public static void coinTextRefresh() {
		coinText.text = coins+"";
	}
}
