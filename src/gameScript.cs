/*
 * Runs a swipe-to-kick football game on a Unity MonoBehaviour. Start restores owned and selected
 * jerseys from PlayerPrefs, and the GUI methods switch between the menu, stats, selector, in-game,
 * continue and end-game panels. Each round, newGoalKick places the player, random standing and
 * moving enemies, a coin and a fresh ball. When the press is released, FixedUpdate turns the
 * recorded screen path into five world points, makePointsAndLine smooths them, and FixedUpdate
 * steers the ball along the result. The public methods ballGoal, ballHitWall, ballHitEnemy and
 * getCoin update the shared flags isPlaying, canKick, ballAnimNow and counterAfterGoal, and a
 * countdown below zero calls endGame, which stores scores and medal counts.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Globalization;

public class gameScript : MonoBehaviour {

	private int nextRandomForNoiseCounter = 400;
	/// <summary>
	/// Static ownership flags indexed by jersey id; an entry is true when the PlayerPrefs key
	/// "character"+id holds 1. Start allocates it with characterNum entries.
	/// </summary>
	public static bool[] boughtSoccerJersey;
	private int randomNoiseCounter;

	/// <summary>
	/// Each time a ball is spawned, these cloths get the new ball's SphereCollider as their only
	/// sphere collider, so the net reacts to the current ball.
	/// </summary>
	public Cloth[] netArr;
	private LineRenderer tutorialLineRenderer;
	/// <summary>
	/// Smoothed path from Curver.MakeSmoothCurve; FixedUpdate follows it while ballAnimNow is set,
	/// and the tutorial line draws it.
	/// </summary>
	private Vector3[] points;
	/// <summary>
	/// Five control points sampled from the swipe at its start, quarter, half, three-quarter and
	/// end positions.
	/// </summary>
	private Vector3[] ballPoints;
	public GameObject playerGO;
	private GameObject ballGO;
	public GameObject ballGOPrefab;
	public GameObject playerBasePosGO;
	public GameObject enemyBasePosGO;
	public GameObject coinBasePosGO;
	public GameObject endGamePanelGO;
	public GameObject ingameGamePanelGO;
	public GameObject mainMenuPanelGO;
	public GameObject statsPanelGO;
	public GameObject selectorPanelGO;
	public GameObject continuePanelGO;
	public GameObject dailyBonusPanelGO;
	public GameObject[] bonusOkImageGO;
	public GameObject[] newBonusPanelGO;
	public GameObject[] enemyGOArr;
	public GameObject[] moveEnemyGOArr;
	public GameObject coinGO;
	public GameObject selectorButtonsParent;
	public GameObject selectorButtonPrefab;
	public ParticleSystem meteors;
	public Image medalImage;
	public Sprite[] medalSpriteArr;
	public GameObject tutorialGO;
	public Text goalsText;
	public Text lastScoreText;
	public Text bestScoreText;
	public Animation supportersAnim;
	private int lastScore;
	private int bestScore;
	public Text countdownText;
	public Image countdownImage;
	private int goals;
	/// <summary>
	/// Sizes boughtSoccerJersey and drives the wraparound in seenCharacterChange; Start indexes
	/// soccerJerseySpriteArr up to characterNum - 1, so the jersey arrays need at least this many
	/// entries.
	/// </summary>
	private int characterNum=20;
	/// <summary>
	/// Ball spawn position for the round; the swipe path is shifted so that its first point lands
	/// here.
	/// </summary>
	private Vector3 startPoint;
	/// <summary>
	/// True while FixedUpdate steers the ball along points; it is cleared on a goal, on an enemy
	/// hit, or near the end of the path.
	/// </summary>
	private bool ballAnimNow;
	/// <summary>
	/// Jersey index shown in the selector, which can differ from the selected one until the player
	/// confirms it.
	/// </summary>
	private int seenTeam;
	public Text teamNameText;
	public GameObject currentTeamButtonGO;
	private static int selectedSoccerJersey;
	public Texture[] soccerJerseyTextureArr;
	public Sprite[] soccerJerseySpriteArr;
	/// <summary>
	/// Fixed three-point path that makePointsAndLine smooths into the tutorial hint line.
	/// </summary>
	private Vector3[] tutorialPoints = new Vector3[]{ 
					new Vector3(-31.3f,-0.42f,-4.5f),
					new Vector3(-37f,-0.42f,-0.79f), 
					new Vector3(-41.2f,-0.42f,-4f)};
	/// <summary>
	/// Set in Start and cleared by the first goal; while it is set, the countdown does not tick and
	/// only one standing enemy is placed.
	/// </summary>
	private bool showTutorial;
	public Text inappPrizeText;
	private bool touchNow;
	private Vector2 firstPressPos;
	private Vector2 lastPressPos;
	private Vector2 currentPressPos;
	private List<Vector2> pressPosList;
	private int ballPointInd;
	/// <summary>
	/// Limits the continue offer to one per game; newGame resets it.
	/// </summary>
	private bool continueDone;
	/// <summary>
	/// Round length in FixedUpdate steps; newGoalKick uses max(100, 250 - goals), so goal 0 gives
	/// 250 steps and 150 or more goals give 100.
	/// </summary>
	private int counterStartValue = 250;
	/// <summary>
	/// Medal index is goals / 50, capped at 3: 49 goals gives 0, 50 gives 1, 120 gives 2 and 200
	/// gives 3.
	/// </summary>
	private int goalsToMedal = 50;
	private int countDown;
	private bool canKick;
	private bool isPlaying;
	/// <summary>
	/// -1 means no goal is pending; ballGoal sets it to 30 and FixedUpdate counts it down to the
	/// next round.
	/// </summary>
	private int counterAfterGoal = -1;
	/// <summary>
	/// FixedUpdate opens the main menu while this is false; goToMainMenu sets it and
	/// forMainMenuAnim clears it.
	/// </summary>
	private bool main; 

	#region soccerJerseyChange
	/// <summary>
	/// Marks every jersey as owned without changing the selection, then redraws the selector's
	/// current entry.
	/// </summary>
	public void boughtAllTeam(){
		for(int i=0;i<soccerJerseySpriteArr.Length;i++){
			getSoccerJerseyNow(i);
		}
		refreshSelectedCharacterGUI (seenTeam);
	}
	public void seenCharacterChange(int prevNext){

		// Adding characterNum before the modulo keeps the index non-negative: stepping back from 0
		// gives (0 - 1 + 20) % 20 = 19.
		seenTeam =(seenTeam+prevNext+characterNum)%characterNum;

		refreshSelectedCharacterGUI (seenTeam);
		soundScript.playSound (soundScript.soundTypes.click);
	}
	/// <summary>
	/// Redraws the selector's single team button for jersey s: its sprite, a lock overlay shown
	/// only while it is unowned, its name and its action label.
	/// </summary>
	private void refreshSelectedCharacterGUI(int s){
		GameObject tI = currentTeamButtonGO.transform.Find ("teamImage").gameObject;
		tI.GetComponent<Image> ().sprite = soccerJerseySpriteArr [s];
		currentTeamButtonGO.transform.Find ("lockImage").gameObject.SetActive (!boughtSoccerJersey [s]);
		teamNameText.text = dataScript.soccerJerseyNames [s];

		Text t = currentTeamButtonGO.transform.Find ("buyText").GetComponent<Text> ();
		// The label order is Selected, then Select for an owned jersey, then Buy.
		if (s == selectedSoccerJersey) {
			t.text = "Selected";
		}else if (boughtSoccerJersey [s]) {
			t.text = "Select";
		}else{
			t.text = "Buy";
		}

	}
	/// <summary>
	/// Writes ownership to PlayerPrefs and saves before updating the in-memory flag; with select,
	/// buySelectCharacter then takes its owned branch and applies the jersey.
	/// </summary>
	public void getSoccerJerseyNow(int id, bool select=false){
		PlayerPrefs.SetInt ("character"+id, 1);
		PlayerPrefs.Save ();
		boughtSoccerJersey [id] = true;
		if (select) {
			buySelectCharacter (id);
		}
	}
	public void selectCharacterButtonClick(){
		buySelectCharacter (seenTeam);

	}
	/// <summary>
	/// An owned jersey is applied and shown at once; an unowned one only starts a purchase through
	/// dataScript.iapp and changes nothing here.
	/// </summary>
	private void buySelectCharacter(int id){
		if (boughtSoccerJersey [id]) {
			Debug.Log ("Select");
			setSelectedSoccerJersey (id);
			refreshSelectedCharacterGUI (id);
		} else {
			Debug.Log ("Buy");
			dataScript.iapp.BuyNonConsumable ();
		}
		soundScript.playSound (soundScript.soundTypes.click);
	}
	/// <summary>
	/// With playerB, the jersey is stored as the player's selection and textured onto every
	/// renderer under playerGO; otherwise the texture goes onto all standing and moving enemies,
	/// and nothing is saved.
	/// </summary>
	public void setSelectedSoccerJersey(int id,bool playerB=true){
		if (playerB) {
			selectedSoccerJersey = id;
			PlayerPrefs.SetInt ("selectedSoccerJersey", selectedSoccerJersey);

			Renderer[] rArr = playerGO.GetComponentsInChildren<Renderer> ();
			foreach (Renderer renderi in rArr) {
				for (int i = 0; i < renderi.materials.Length; i++) {
					renderi.materials [i].mainTexture = soccerJerseyTextureArr [id]; 
				}
			}
		} else {
			for (int j = 0; j < enemyGOArr.Length; j++) {
				Renderer[] rArrEnemy = enemyGOArr [j].GetComponentsInChildren<Renderer> ();
				foreach (Renderer renderi in rArrEnemy) {
					for (int i = 0; i < renderi.materials.Length; i++) {
						renderi.materials [i].mainTexture = soccerJerseyTextureArr [id]; 
					}
				}
			}
			for (int j = 0; j < moveEnemyGOArr.Length; j++) {
				Renderer[] rArrEnemy = moveEnemyGOArr [j].GetComponentsInChildren<Renderer> ();
				foreach (Renderer renderi in rArrEnemy) {
					for (int i = 0; i < renderi.materials.Length; i++) {
						renderi.materials [i].mainTexture = soccerJerseyTextureArr [id]; 
					}
				}
			}
		}
	}
	#endregion

	#region inGameRefresh
	public void scoreTextRefresh(){
		bestScoreText.text = ""+bestScore;
		lastScoreText.text = ""+lastScore;
	}
	public void goalTextRefresh(){
		goalsText.text = ""+goals;
	}
	#endregion

	/// <summary>
	/// Rerolls until the enemy jersey differs from the player's, so the loop needs characterNum of
	/// at least 2 to end.
	/// </summary>
	private void setEnemyRandomSoccerJersey(){
		int rndInt = UnityEngine.Random.Range (0, characterNum);
		while (rndInt == selectedSoccerJersey) {
			rndInt = UnityEngine.Random.Range (0, characterNum);
		}
		setSelectedSoccerJersey (rndInt,false);
	}
	/// <summary>
	/// Hides every panel and clears main, so FixedUpdate opens the main menu once the splash screen
	/// is gone.
	/// </summary>
	private void forMainMenuAnim(){
		main=false;
		soundScript.refreshSoundButtonImage ();
		mainMenuPanelGO.SetActive (false);
		ingameGamePanelGO.SetActive (false);
		endGamePanelGO.SetActive (false);
		statsPanelGO.SetActive (false);
		selectorPanelGO.SetActive (false);
		continuePanelGO.SetActive (false);
		dailyBonusPanelGO.SetActive (false);
	}

	/// <summary>
	/// Only resuming (pauseStatus false) rechecks the daily bonus; pausing does nothing.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) {
		if (pauseStatus) {
		} else {
			showDailyBonusPanel ();
		}
	}

	/// <summary>
	/// The order matters: ownership flags and selector buttons come first, then the saved jersey is
	/// applied, and only then are enemies given a different random jersey.
	/// </summary>
	void Start () {
		showTutorial = true;
		Application.targetFrameRate = 60;
		boughtSoccerJersey = new bool[characterNum];
		// Written before the loop reads the keys, so jersey 0 reads as owned even on first launch.
		PlayerPrefs.SetInt ("character0", 1);//first is always bought
		for (int i = 0; i < characterNum; i++) {
			boughtSoccerJersey [i] = (PlayerPrefs.GetInt ("character"+i, 0)==1)? true:false;
			// Creates one selector button per jersey under selectorButtonsParent and fits its
			// image at aspect ratio 0.49.
			GameObject selectButtonObj = Instantiate (selectorButtonPrefab,Vector3.zero,Quaternion.identity)as GameObject;
			selectButtonObj.transform.SetParent (selectorButtonsParent.transform);
			selectButtonObj.transform.localPosition = new Vector3 (0f, 0f, 0f);
			selectButtonObj.GetComponent<RectTransform> ().localScale = new Vector3 (1f, 1f, 1f);
			Transform trimage = selectButtonObj.transform.Find ("selectableImage");
			AspectRatioFitter arfScript = trimage.GetComponent<AspectRatioFitter>();
			arfScript.aspectRatio = 0.49f;
			arfScript.aspectMode= AspectRatioFitter.AspectMode.EnvelopeParent;
			arfScript.aspectMode= AspectRatioFitter.AspectMode.FitInParent;
			trimage.GetComponent<Image> ().sprite = soccerJerseySpriteArr [i];

		}
		setSelectedSoccerJersey (PlayerPrefs.GetInt ("selectedSoccerJersey", 0));
		// seenTeam is still 0 here, so (0 + s + 20) % 20 = s moves the selector view onto the
		// selected jersey.
		seenCharacterChange (selectedSoccerJersey);
		setEnemyRandomSoccerJersey ();
		goals = 0;
		goalTextRefresh();
		dataScript.coinTextRefresh ();
		lastScore = PlayerPrefs.GetInt ("lastScore", 0);
		bestScore = PlayerPrefs.GetInt ("bestScore", 0);
		scoreTextRefresh ();
		ballPoints = new Vector3[5];
		pressPosList = new List<Vector2> ();
		forMainMenuAnim ();
		// In the editor the menu and daily bonus open at once; elsewhere FixedUpdate opens them
		// after the splash screen.
		if (Application.isEditor) {
			goToMainMenu ();
			showDailyBonusPanel ();
		}
	}
	#region GUI
	public void newBonusPanelCloseClick(){
		newBonusPanelGO[0].SetActive (false);
		newBonusPanelGO [1].SetActive (false);
		soundScript.playSound (soundScript.soundTypes.click);
	}
	public void showDailyBonusPanel(){
		// Returning while the panel is open stops a second grant while the current one is still
		// shown.
		if (dailyBonusPanelGO.activeSelf) {
			return;
		}
		DateTime lastbonus = DateTime.Parse(PlayerPrefs.GetString ("lastBonus","2015-01-01"), CultureInfo.InvariantCulture);
		DateTime now = System.DateTime.Now;
		// A bonus is due when the day of the month differs or more than 24 hours have passed; for
		// example, 23:00 on the 10th followed by 00:30 on the 11th qualifies because the day
		// changed.
		if (lastbonus.Day != now.Day || lastbonus.AddHours (24) < now) {
			dailyBonusPanelGO.SetActive (true);
			// Saved with the invariant culture that the Parse above uses, so the round trip does
			// not depend on the device locale.
			PlayerPrefs.SetString ("lastBonus", now.ToString (CultureInfo.InvariantCulture));
			// The step starts at 1 and rises by one per grant. Steps 1 to 3 give 25, 50 and 100
			// coins, and steps 4 and 5 give a jersey. Past 5, the panel still opens but grants
			// nothing.
			int numofbonus = PlayerPrefs.GetInt ("numberOfBonuses", 1);
			newBonusPanelGO [0].SetActive (false);
			newBonusPanelGO [1].SetActive (false);
			for (int i = 0; i < 5; i++) {
				bonusOkImageGO [i].SetActive (false);
			}
			if (numofbonus == 1) {
				dataScript.addCoins (25);
				newBonusPanelGO [0].SetActive (true);
				newBonusPanelGO [0].transform.Find ("Image/coinBonusText").GetComponent<Text> ().text = "25";
				soundScript.playSound (soundScript.soundTypes.pickprize);
			} else if (numofbonus == 2) {
				dataScript.addCoins (50);
				newBonusPanelGO [0].SetActive (true);
				newBonusPanelGO [0].transform.Find ("Image/coinBonusText").GetComponent<Text> ().text = "50";
				soundScript.playSound (soundScript.soundTypes.pickprize);
			} else if (numofbonus == 3) {
				dataScript.addCoins (100);
				newBonusPanelGO [0].SetActive (true);
				newBonusPanelGO [0].transform.Find ("Image/coinBonusText").GetComponent<Text> ().text = "100";
				soundScript.playSound (soundScript.soundTypes.pickprize);
			} else if (numofbonus == 4 || numofbonus == 5) {
				// Starts at a random id from 1, which skips jersey 0, and walks forward with
				// wraparound to the first unowned jersey; for example, from 18 with 18, 19 and 0
				// owned it lands on 1. After characterNum steps it stops on the jersey it started
				// from, even if that one is owned.
				int randInt = UnityEngine.Random.Range (1, boughtSoccerJersey.Length);
				int count = 0;
				while (boughtSoccerJersey [randInt] && count < characterNum) {
					randInt = (randInt + 1) % boughtSoccerJersey.Length;
					count++;
				}
				getSoccerJerseyNow (randInt, true);
				// The id is stored per step so that the ticked slots for steps 4 and 5 can show
				// that jersey later.
				PlayerPrefs.SetInt ("bonus" + numofbonus + "Character", randInt);
				newBonusPanelGO [1].SetActive (true);
				newBonusPanelGO [1].transform.Find ("Image/dino/dinoImage").GetComponent<Image> ().sprite = soccerJerseySpriteArr [randInt];
				newBonusPanelGO [1].transform.Find ("Image/dino/dinoText").GetComponent<Text> ().text = dataScript.soccerJerseyNames [randInt];
				soundScript.playSound (soundScript.soundTypes.pickprize);
			} 
			// Ticks one slot per step reached, up to five; slots 3 and 4 also show the jersey
			// stored under "bonus4Character" and "bonus5Character".
			for (int i = 0; i < numofbonus&&i<5; i++) {
				bonusOkImageGO [i].SetActive (true);
				if (i == 3 || i == 4) {
					bonusOkImageGO [i].transform.Find ("dino/dinoImage").GetComponent<Image> ().sprite = soccerJerseySpriteArr [PlayerPrefs.GetInt ("bonus" + (i+1) + "Character")];
					bonusOkImageGO [i].transform.Find ("dino/dinoText").GetComponent<Text> ().text = dataScript.soccerJerseyNames [PlayerPrefs.GetInt ("bonus" + (i+1) + "Character")];
				}
			}
			PlayerPrefs.SetInt ("numberOfBonuses", numofbonus + 1);
		} else {
			dailyBonusPanelGO.SetActive (false);
		}
	}
	/// <summary>
	/// Setting main stops FixedUpdate's menu check from repeating, and clearing isPlaying and
	/// canKick freezes the round.
	/// </summary>
	public void goToMainMenu(){
		main=true;
		soundScript.playMusic (soundScript.musicTypes.menu);
		ingameGamePanelGO.SetActive (false);
		endGamePanelGO.SetActive (false);
		mainMenuPanelGO.SetActive (true);
		statsPanelGO.SetActive (false);
		selectorPanelGO.SetActive (false);
		continuePanelGO.SetActive (false);
		dailyBonusPanelGO.SetActive (false);
		soundScript.refreshSoundButtonImage ();

		isPlaying = false;
		canKick = false;
		soundScript.playSound (soundScript.soundTypes.click);
	}

	/// <summary>
	/// Fills the stats panel from PlayerPrefs counters that this class increments elsewhere; each
	/// key must be spelled exactly as at its write site, for example "colllectedCoins".
	/// </summary>
	public void goToSettings(){
		soundScript.playSound (soundScript.soundTypes.click);
		ingameGamePanelGO.SetActive (false);
		endGamePanelGO.SetActive (false);
		mainMenuPanelGO.SetActive (false);
		statsPanelGO.SetActive (true);
		selectorPanelGO.SetActive (false);
		continuePanelGO.SetActive (false);
		statsPanelGO.transform.Find("Panel/bronzeText").GetComponent<Text>().text = ""+	 PlayerPrefs.GetInt ("bronze", 0);
		statsPanelGO.transform.Find("Panel/silverText").GetComponent<Text>().text = ""+ 	PlayerPrefs.GetInt ("silver", 0);
		statsPanelGO.transform.Find("Panel/goldText").GetComponent<Text>().text = ""+ 		PlayerPrefs.GetInt ("gold", 0);
		statsPanelGO.transform.Find("Panel/Text00/Text0").GetComponent<Text>().text = ""+ 	PlayerPrefs.GetInt ("bestScore", 0);
		statsPanelGO.transform.Find("Panel/Text55/Text5").GetComponent<Text> ().text = ""+ 	PlayerPrefs.GetInt ("lastScore",0);
		statsPanelGO.transform.Find("Panel/Text11/Text1").GetComponent<Text> ().text = ""+ 	PlayerPrefs.GetInt ("kick",0);
		statsPanelGO.transform.Find("Panel/Text22/Text2").GetComponent<Text> ().text = ""+ 	PlayerPrefs.GetInt ("allGoals",0);
		statsPanelGO.transform.Find("Panel/Text33/Text3").GetComponent<Text> ().text = ""+	PlayerPrefs.GetInt ("newGame",0);
		statsPanelGO.transform.Find("Panel/Text44/Text4").GetComponent<Text> ().text = ""+	PlayerPrefs.GetInt ("colllectedCoins",0);
		statsPanelGO.transform.Find("Panel/Text66/Text6").GetComponent<Text> ().text = ""+	PlayerPrefs.GetInt ("hit",0);
	}

	public void goToSelector(){
		soundScript.playSound (soundScript.soundTypes.click);
		ingameGamePanelGO.SetActive (false);
		endGamePanelGO.SetActive (false);
		mainMenuPanelGO.SetActive (false);
		statsPanelGO.SetActive (false);
		selectorPanelGO.SetActive (true);
		continuePanelGO.SetActive (false);
		inappPrizeText.text = dataScript.iapp.getPrize();
		// Resets the view to the selected jersey, and the call with a step of 0 only redraws it.
		seenTeam = selectedSoccerJersey;
		seenCharacterChange(0);
	}
	#endregion

	/// <summary>
	/// Smooths the control points with Curver.MakeSmoothCurve, replaces the ball beside the player,
	/// links its collider to the nets and starts path following with gravity off; FixedUpdate then
	/// moves the ball.
	/// </summary>
	private void makePointsAndLine(Vector3[] p){
		points = Curver.MakeSmoothCurve(p, 4);
		Destroy(ballGO);
		// The -0.6 x offset places the ball beside the player, and the same offset is used in
		// newGoalKick and on kick release.
		ballGO = Instantiate(ballGOPrefab,playerGO.transform.position+new Vector3(-0.6f,0,0),Quaternion.identity)as GameObject;
		ClothSphereColliderPair[] ballArr = new ClothSphereColliderPair[1];
		ballArr [0] = new ClothSphereColliderPair (ballGO.GetComponent<SphereCollider> ());
		for (int i = 0; i < netArr.Length; i++) {
			netArr[i].sphereColliders = ballArr;
		}
		ballAnimNow = true;
		ballGO.GetComponent<Rigidbody> ().isKinematic = false;
		ballGO.GetComponent<Rigidbody> ().useGravity = false;
	}
	public void endGamePlayButton(){
		// The continue panel is offered at most once per game and only when an ad is loaded;
		// otherwise a new game starts straight away.
		if(watchAdForCoins.isLoadedAd()&&!continueDone){
			continuePanelGO.SetActive (true);
			continueDone = true;
		}else{
			newGame ();
		}
	}
	/// <summary>
	/// Counts the game in PlayerPrefs, resets goals and delegates the field layout to newGoalKick
	/// before rolling the enemy jersey again.
	/// </summary>
	public void newGame(){
		PlayerPrefs.SetInt ("newGame",PlayerPrefs.GetInt ("newGame", 0)+1);
		continueDone = false;
		soundScript.stopMusic ();
		soundScript.playMusic (soundScript.musicTypes.game);
		Everyplay.StartRecording ();
		ingameGamePanelGO.SetActive (true);
		endGamePanelGO.SetActive (false);
		mainMenuPanelGO.SetActive (false);
		statsPanelGO.SetActive (false);
		selectorPanelGO.SetActive (false);
		continuePanelGO.SetActive (false);
		goals = 0;
		goalTextRefresh ();
		newGoalKick ();
		isPlaying = true;
		Debug.Log ("newGame");
		setEnemyRandomSoccerJersey ();
		soundScript.playSound (soundScript.soundTypes.whistle_2short);
	}

	/// <summary>
	/// Moving enemies for the current goal count: none below 3; from 3 to 24, 1 in four of five
	/// cases, else 0; from 25 to 77, 2 three times in four, else 1; from 78 up, 3 two times in
	/// three, else 2. Integer Random.Range excludes its maximum, so Range(0, 5) == 0 has a chance
	/// of 1 in 5.
	/// </summary>
	private int enemyNumMove(int currentgoal){
		if (currentgoal < 3) {
			return 0;
		} else if (currentgoal < 25) {
			if (UnityEngine.Random.Range (0, 5) == 0) {
				return 0;
			} else {
				return 1;
			}
		} else if (currentgoal < 78) {
			if (UnityEngine.Random.Range (0, 4) == 0) {
				return 1;
			} else {
				return 2;
			}
		} else {
			if (UnityEngine.Random.Range (0, 3) == 0) {
				return 2;
			} else {
				return 3;
			}
		}
	}
	/// <summary>
	/// Standing enemies follow the same pattern with more steps, up to 5; for example, 60 goals
	/// gives 3 three times in four, else 2.
	/// </summary>
	private int enemyNumStand(int currentgoal){
		if (currentgoal < 2) {
			return 0;
		} else if (currentgoal < 12) {
			if (UnityEngine.Random.Range (0, 5) == 0) {
				return 0;
			} else {
				return 1;
			}
		} else if (currentgoal < 56) {
			if (UnityEngine.Random.Range (0, 4) == 0) {
				return 1;
			} else {
				return 2;
			}
		} else if (currentgoal < 97) {
			if (UnityEngine.Random.Range (0, 4) == 0) {
				return 2;
			} else {
				return 3;
			}
		} else if (currentgoal < 132) {
			if (UnityEngine.Random.Range (0, 3) == 0) {
				return 3;
			} else {
				return 4;
			}
		} else {
			if (UnityEngine.Random.Range (0, 3) == 0) {
				return 4;
			} else {
				return 5;
			}
		}
	}

	/// <summary>
	/// With realNew false, the player, enemies and timer stay as they were and only the ball and
	/// coin are reset, which ballHitWall uses. With realNew true, the whole field is laid out
	/// again.
	/// </summary>
	public void newGoalKick(bool realNew=true){
		soundScript.stopSound (soundScript.soundTypes.final_countdown);
		soundScript.stopMusic ();
		soundScript.playMusic (soundScript.musicTypes.game);
		if (!Everyplay.IsRecording ()) {
			Everyplay.StartRecording ();
		}
		ingameGamePanelGO.SetActive (true);
		endGamePanelGO.SetActive (false);
		mainMenuPanelGO.SetActive (false);
		statsPanelGO.SetActive (false);
		selectorPanelGO.SetActive (false);
		continuePanelGO.SetActive (false);
		isPlaying = true;
		// Clearing the pending goal lets ballGoal count the next goal.
		counterAfterGoal = -1;
		//reset
		if (realNew) {
			meteors.Stop ();
			meteors.Clear ();
			// For example, 30 goals gives max(100, 250 - 30) = 220 steps.
			countDown = Mathf.Max (100, counterStartValue - goals);
			playerGO.transform.position = playerBasePosGO.transform.position + new Vector3 (UnityEngine.Random.Range (-1f, 1f), 0f, UnityEngine.Random.Range (-3.5f, 3.5f));
			setEnemyRandomSoccerJersey ();
			int counter = 0;
			if (showTutorial) {
				// FixedUpdate does not tick the timer while showTutorial is set, so this single
				// step is the only one taken in a tutorial round.
				countDown--;
				for (int i = 0; i < moveEnemyGOArr.Length; i++) {
					moveEnemyGOArr [i].GetComponent<moveEnemyGOScript> ().stopMove ();
					// Unused enemies are parked far away rather than disabled.
					moveEnemyGOArr [i].transform.position = new Vector3 (1000f, 1000f, 1000f);
				}
				playerGO.transform.position = playerBasePosGO.transform.position;

				enemyGOArr [0].transform.position = enemyBasePosGO.transform.position;
				for (int i = 1; i < enemyGOArr.Length; i++) {
					enemyGOArr [i].transform.position = new Vector3 (1000f, 1000f, 1000f);
				}

				tutorialGO.SetActive (true);
				tutorialGO.GetComponentInChildren<Text> ().text = dataScript.tutorialText;
				// The LineRenderer is added to the main camera once and reused, but it gets a new
				// material each tutorial round.
				if (tutorialLineRenderer == null) {
					tutorialLineRenderer = Camera.main.gameObject.AddComponent<LineRenderer> ();
				}
				tutorialLineRenderer.material = new Material (Shader.Find ("Particles/Additive"));
				// This fills points for the line and spawns a ball with ballAnimNow set, but the
				// shared ball reset below replaces that ball and clears ballAnimNow, so only the
				// line remains.
				makePointsAndLine (tutorialPoints);
				tutorialLineRenderer.SetColors (Color.yellow, Color.red);
				tutorialLineRenderer.SetWidth (0.5f, 0.5f);
				tutorialLineRenderer.SetVertexCount (points.Length);
				for (int i = 0; i < points.Length; i++) {
					tutorialLineRenderer.SetPosition (i, points [i]);
				}

			} else {
				tutorialGO.SetActive (false);
				int rndEnemyOccupation = enemyNumMove (goals);
				for (int i = 0; i < moveEnemyGOArr.Length; i++) {
					counter = 0;
					if (i < rndEnemyOccupation) {
						bool isGood = true;
						// Tries up to 1000 random spots until every earlier moving enemy's x
						// exceeds the new one's by more than 1; after 1000 tries the last spot is
						// kept.
						do {
							isGood = true;
							moveEnemyGOArr [i].transform.position = enemyBasePosGO.transform.position + new Vector3 (UnityEngine.Random.Range (-5f, 3.5f), 0f, UnityEngine.Random.Range (0f, 5f));
							counter++;
							for(int c = 0;isGood&&c<i;c++){
								isGood =  (moveEnemyGOArr[c].transform.position.x - moveEnemyGOArr[i].transform.position.x)>1.0f;
							}
						} while (!isGood&&counter < 1000);
						// Each moving enemy moves between its spot and a point 2 to 4 units lower
						// on z.
						moveEnemyGOArr [i].GetComponent<moveEnemyGOScript> ().setMove (moveEnemyGOArr [i].transform.position, moveEnemyGOArr [i].transform.position - new Vector3 (0f, 0f, UnityEngine.Random.Range (2f, 4f)));
					} else {
						moveEnemyGOArr [i].GetComponent<moveEnemyGOScript> ().stopMove ();
						moveEnemyGOArr [i].transform.position = new Vector3 (1000f, 1000f, 1000f);
					}
				}
				rndEnemyOccupation = enemyNumStand (goals);
				for (int i = 0; i < enemyGOArr.Length; i++) {
					counter = 0;
					if (i < rndEnemyOccupation) {
						bool isGood = true;
						do {
							isGood = true;
							enemyGOArr [i].transform.position = enemyBasePosGO.transform.position + new Vector3 (UnityEngine.Random.Range (-5f, 3.5f), 0f, UnityEngine.Random.Range (-5f, 5f));
							// Atan2(dx, dz) is the heading from the player to the enemy, and
							// adding 180 degrees turns the enemy back toward the player; for
							// example, an enemy straight ahead on +z gets yaw 180 and faces -z.
							float angleforenemy = Mathf.Atan2( enemyGOArr [i].transform.position.x-playerGO.transform.position.x,enemyGOArr [i].transform.position.z-playerGO.transform.position.z );
							enemyGOArr [i].transform.rotation = Quaternion.Euler (new Vector3 (0, 180f + Mathf.Rad2Deg * angleforenemy, 0));
							counter++;
							// Parked moving enemies at x 1000 always pass this test; standing
							// enemies must also be more than 2 units apart, since a squared
							// distance above 4 means a distance above 2.
							for(int c = 0;isGood&&c<moveEnemyGOArr.Length;c++){
								isGood =  (moveEnemyGOArr[c].transform.position.x - enemyGOArr[i].transform.position.x)>1.0f;
							}
							for(int c = 0;isGood&&c<i;c++){
								isGood =  (enemyGOArr[c].transform.position- enemyGOArr[i].transform.position).sqrMagnitude>4.0f;
							}
						} while (!isGood&&counter < 1000);
					} else {
						enemyGOArr [i].transform.position = new Vector3 (1000f, 1000f, 1000f); 
					}
				}
			}
		}
		// Shared tail for both kinds of round: a fresh ball, the net link, an empty swipe buffer
		// and startPoint set to the spawn position.
		Destroy(ballGO);
		ballGO = Instantiate(ballGOPrefab,playerGO.transform.position+new Vector3(-0.6f,0,0),Quaternion.identity)as GameObject;
		ClothSphereColliderPair[] ballArr = new ClothSphereColliderPair[1];
		ballArr [0] = new ClothSphereColliderPair (ballGO.GetComponent<SphereCollider> ());
		for (int i = 0; i < netArr.Length; i++) {
			netArr[i].sphereColliders = ballArr;
		}
		ballAnimNow = false;
		ballGO.GetComponent<Rigidbody> ().isKinematic = false;
		ballGO.GetComponent<Rigidbody> ().useGravity = false;
		pressPosList.Clear ();
		startPoint = ballGO.transform.position;
		ballPointInd = 0;
		// Kept kinematic until the kick, when makePointsAndLine spawns a non-kinematic ball.
		ballGO.GetComponent<Rigidbody> ().isKinematic = true;
		canKick = true;
		coinGO.SetActive (true);
		// Integer Random.Range gives an x offset from -1 to 1 and a z offset from -3 to 2.
		coinGO.transform.position =coinBasePosGO.transform.position + new Vector3 (UnityEngine.Random.Range (-1, 2), 0f, UnityEngine.Random.Range (-3, 3));
	}
	public void everyplayButtonClick(){
		Everyplay.ShowSharingModal ();
	}
	public void goToEndGamePanel(){
		ingameGamePanelGO.SetActive (false);
		endGamePanelGO.SetActive (true);
		mainMenuPanelGO.SetActive (false);
		statsPanelGO.SetActive (false);
		selectorPanelGO.SetActive (false);
	}
	/// <summary>
	/// Stops play, records the score and medal, and switches music depending on whether a new best
	/// was set.
	/// </summary>
	private void endGame(){
		canKick = false;
		isPlaying = false;
		goToEndGamePanel ();
		soundScript.playSound (soundScript.soundTypes.whistle_long);
		Everyplay.StopRecording ();
		lastScore = goals;
		bool newBest = lastScore > bestScore;
		if (newBest) {
			endGamePanelGO.GetComponentInChildren<ParticleSystem> ().Play ();
			bestScore = lastScore;

			dataScript.gameCenterReportScore (bestScore);
			soundScript.stopMusic ();
			soundScript.playMusic (soundScript.musicTypes.win);
		} else {
			soundScript.stopMusic ();
			soundScript.playMusic (soundScript.musicTypes.menu);
		}
		// For example, 75 goals gives 75 / 50 = 1, a bronze, and medalSpriteArr needs four
		// entries.
		int medalType = Mathf.Min (3, goals / goalsToMedal);
		medalImage.sprite = medalSpriteArr [medalType];
		if (medalType == 1) {
			PlayerPrefs.SetInt ("bronze", PlayerPrefs.GetInt ("bronze", 0) + 1);
		}else if (medalType == 2) {
			PlayerPrefs.SetInt ("silver", PlayerPrefs.GetInt ("silver", 0) + 1);
		}else if (medalType == 3) {
			PlayerPrefs.SetInt ("gold", PlayerPrefs.GetInt ("gold", 0) + 1);
		}
		PlayerPrefs.SetInt ("lastScore", lastScore);
		PlayerPrefs.SetInt ("bestScore", bestScore);
		scoreTextRefresh ();
		dataScript.sendDataToGameCenter (newBest);
	}
	public void getCoin(){
		coinGO.SetActive (false);
		dataScript.addCoins (1);
		PlayerPrefs.SetInt ("colllectedCoins",PlayerPrefs.GetInt ("colllectedCoins", 0)+1);
	}
	/// <summary>
	/// Outside play this is ignored; during play the kick is retried with the same layout and
	/// timer.
	/// </summary>
	public void ballHitWall(){
		if(isPlaying){
			newGoalKick (false);
		}
	}
	public void ballGoal(){
		// The guard makes repeated calls during the 30-step celebration count as a single goal.
		if(counterAfterGoal==-1){
			soundScript.playSound (soundScript.soundTypes.goal);
			showTutorial = false;
			// showTutorial starts true, so the first round creates the line renderer before any
			// goal can arrive.
			tutorialLineRenderer.enabled = false;
			supportersAnim.Play ();
			goals++;
			PlayerPrefs.SetInt ("allGoals",PlayerPrefs.GetInt ("allGoals", 0)+1);
			goalTextRefresh ();
			counterAfterGoal = 30;
			if (ballAnimNow) {
				ballAnimNow = false;
			}
		}
	}
	/// <summary>
	/// Ends path steering and turns gravity on, so the ball drops instead of following the curve.
	/// </summary>
	public void ballHitEnemy(){
		ballAnimNow = false;
		ballGO.GetComponent<Rigidbody> ().useGravity = true;
		PlayerPrefs.SetInt ("hit",PlayerPrefs.GetInt ("hit", 0)+1);
	}
	private void cameraMoveAtKickNow(){
		dataScript.camQuake.cameraMove();
	}
	/// <summary>
	/// Each step it opens the menu if needed, runs the goal delay or the countdown, and then either
	/// steers a kicked ball or records the swipe.
	/// </summary>
	void FixedUpdate () {
		if (!main && !Application.isShowingSplashScreen && !mainMenuPanelGO.activeSelf) {
			goToMainMenu ();
			showDailyBonusPanel ();
		}
		if (isPlaying) {
			// During the goal delay the countdown pauses, the crowd sound plays at 15, and a new
			// round starts once the counter falls below 0.
			if(counterAfterGoal!=-1){
				counterAfterGoal--;
				if (counterAfterGoal == 15) {
					soundScript.playSound (soundScript.soundTypes.crowd_excited);
				}
				if ( counterAfterGoal < 0) {
					newGoalKick ();
					counterAfterGoal = -1;
				}
			}else{
				// Shows whole 50-step blocks plus one: 250 shows 6, 249 shows 5 and 0 shows 1; the
				// fill is the fraction of 250.
				countdownText.text = (countDown / 50 + 1) + "";
				countdownImage.fillAmount = (float)countDown / counterStartValue;
				if (countDown < 0) {
					endGame ();
				}
				if(!showTutorial){
					countDown--;
				}
				// Checked after the decrement, so it fires when the counter steps down onto
				// exactly 100.
				if (countDown == 100) {
					meteors.Play ();
					soundScript.playSound (soundScript.soundTypes.final_countdown);
				}
			}
		}
		if (ballAnimNow) {
			// The ball moves to the next waypoint once it is within the square root of 2 of the
			// current one, and its velocity is ten times the remaining offset, so 3 units away
			// gives 30 units per second.
			if((points [ballPointInd] - ballGO.transform.position).sqrMagnitude < 2f){
				ballPointInd++;
			}
			ballGO.GetComponent<Rigidbody> ().velocity = 10f * (points [ballPointInd] - ballGO.transform.position);
			// Steering stops before the last two points and gravity takes over; for example, with
			// 20 points it stops once ballPointInd reaches 18.
			if (ballPointInd > points.Length - 3) {
				ballAnimNow = false;
				ballGO.GetComponent<Rigidbody> ().useGravity=true;
			}
		} else if (canKick) {
			if (Input.GetMouseButton (0) || Input.touchCount > 0) {
				// The first pressed step starts a new swipe buffer, and each later pressed step
				// adds the pointer position.
				if (touchNow == false) {
					firstPressPos = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
					lastPressPos = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
					touchNow = true;
					pressPosList.Clear ();
					ballPointInd = 0;
					pressPosList.Add (firstPressPos);
				} else {
					currentPressPos = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
					pressPosList.Add (currentPressPos);
					lastPressPos = currentPressPos;
					touchNow = true;
				}
			} else {
				// A release after a recorded swipe builds the kick path; touchNow below is cleared
				// so the next press starts fresh.
				if (touchNow && pressPosList.Count > 0) {
					Destroy(ballGO);
					ballGO = Instantiate(ballGOPrefab,playerGO.transform.position+new Vector3(-0.6f,0,0),Quaternion.identity)as GameObject;
					ClothSphereColliderPair[] ballArr = new ClothSphereColliderPair[1];
					ballArr [0] = new ClothSphereColliderPair (ballGO.GetComponent<SphereCollider> ());
					for (int i = 0; i < netArr.Length; i++) {
						netArr[i].sphereColliders = ballArr;
					}
					// Every sample is projected 10 units in front of the camera and shifted by the
					// same vector, so the first sample lands on startPoint.
					Vector3 startVector = startPoint - Camera.main.ScreenToWorldPoint (new Vector3 (pressPosList [0].x, pressPosList [0].y, 10));
					ballPoints [0] = Camera.main.ScreenToWorldPoint (new Vector3 (pressPosList [0].x, pressPosList [0].y, 10)) + startVector;
					// Samples at quarter indices; for example, 9 positions give indices 0, 2, 4, 6
					// and 8.
					ballPoints [1] = Camera.main.ScreenToWorldPoint (new Vector3 (pressPosList [(int)(pressPosList.Count / 4f)].x, pressPosList [(int)(pressPosList.Count / 4f)].y, 10)) + startVector;
					ballPoints [2] = Camera.main.ScreenToWorldPoint (new Vector3 (pressPosList [(int)(pressPosList.Count / 2f)].x, pressPosList [(int)(pressPosList.Count / 2f)].y, 10)) + startVector;
					ballPoints [3] = Camera.main.ScreenToWorldPoint (new Vector3 (pressPosList [(int)(pressPosList.Count / 4f * 3)].x, pressPosList [(int)(pressPosList.Count / 4f * 3)].y, 10)) + startVector;
					ballPoints [4] = Camera.main.ScreenToWorldPoint (new Vector3 (pressPosList [pressPosList.Count - 1].x, pressPosList [pressPosList.Count - 1].y, 10)) + startVector;
					// Each point is snapped to the first surface hit within 100 units along the
					// camera ray through it, and is kept as is when nothing is hit.
					for(int i=0;i<5;i++){
						RaycastHit hit;
						if (Physics.Raycast (Camera.main.transform.position, ballPoints[i]- Camera.main.transform.position, out hit, 100.0f)) {
							ballPoints[i]=hit.point;
						}
					}
					makePointsAndLine (ballPoints);
					PlayerPrefs.SetInt ("kick",PlayerPrefs.GetInt ("kick", 0)+1);
					dataScript.sendDataToGameCenter (false);
					cameraMoveAtKickNow ();
					playerGO.GetComponentInChildren<Animator> ().Play ("Take 001");
					soundScript.playSound (soundScript.soundTypes.kick);
				}
				touchNow = false;
			}
		}
	}
}
