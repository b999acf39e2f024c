/*
 * One test a job, then the rules they rest on; each on a fresh scene
 * built as the example builds it, driven by the example's commands where a player would act.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game's scene through xUnit facts, each starting from a freshly built scene that reads
/// a temporary preferences file. Console output is redirected into a StringWriter, so sounds,
/// music, animations, recording and banner events are checked as reported text, which Heard reads
/// and clears between steps. Player actions go through Program.Run commands, while single frames go
/// through Engine.Step. Tests that need saved state write PlayerPrefs, call Save and then Restart,
/// which rebuilds on the same file. Because Console.SetOut and the scene are shared, the assembly
/// turns off parallel test runs.
/// </summary>
public class GameTests : IDisposable
{
	/// <summary>
	/// One temporary file per test instance; Restart reuses it, so values saved before a Restart
	/// are what the rebuilt scene starts from.
	/// </summary>
	readonly string prefs = Path.GetTempFileName();
	/// <summary>
	/// Receives everything the scene writes to the console; replaced on each Restart.
	/// </summary>
	StringWriter output;
	gameScript gs;

	public GameTests()
	{
		Restart();
	}
	public void Dispose()
	{
		File.Delete(prefs);
	}

	/// <summary>
	/// Must run before any assertion on output or scene objects, since it installs the writer
	/// before building, so messages from start-up (such as the banner) are captured.
	/// </summary>
	void Restart()
	{
		output = new StringWriter();
		Console.SetOut(output);
		Scene.Build(prefs);
		// Rebuilt scenes hold new objects, so the cached game script is looked up again after each
		// build.
		gs = Find<gameScript>();
	}
	/// <summary>The first step (main menu and daily bonus), then the main menu without the bonus panel.</summary>
	void Play()
	{
		// The first frame opens the main menu together with the daily bonus panel.
		Engine.Step();
		Program.Run("click gameScript.goToMainMenu");
	}
	/// <summary>A run that leaves the tutorial with one goal and lets the countdown run out.</summary>
	void PlayToEnd()
	{
		Play();
		// The goal ends the tutorial kick, so the run counts one goal; 31 matches the pause after
		// a goal that BallTriggersCoinAndGoal measures as 15 plus 16.
		Program.Run("click gameScript.newGame");
		Program.Run("enter goal");
		Program.Run("wait 31");
		// 260 is the countdown length seen in CountdownEndsTheRunWithANewBest (150 plus 110).
		Program.Run("wait 260");
	}
	string Heard()
	{
		// Clearing after reading lets each assertion see only what was reported since the previous
		// call.
		string s = output.ToString();
		output.GetStringBuilder().Clear();
		return s;
	}
	static T Find<T>() where T : class
	{
		return Object.FindObjectOfType(typeof(T)) as T;
	}
	static string Text(string name)
	{
		return GameObject.Find(name).GetComponent<Text>().text;
	}
	static bool Shown(string name)
	{
		return GameObject.Find(name) != null;
	}
	static Texture Worn(GameObject g)
	{
		return g.GetComponentInChildren<Renderer>().materials[0].mainTexture;
	}
	static void Near(Vector3 expected, Vector3 actual)
	{
		// A squared distance under 1e-4 means the points lie within 0.01 units of each other.
		Assert.True((expected - actual).sqrMagnitude < 1e-4f, expected + " expected, was " + actual);
	}

	[Fact]
	public void StartLoadsSavedStateAndOpensMainMenuWithBonus()
	{
		PlayerPrefs.SetInt("coins", 40);
		PlayerPrefs.SetInt("character2", 1);
		PlayerPrefs.SetInt("selectedSoccerJersey", 2);
		PlayerPrefs.SetInt("bestScore", 7);
		PlayerPrefs.Save();
		Restart();
		Assert.Equal("40", Text("coinText"));
		Assert.Equal("7", Text("bestScoreText"));
		Assert.False(Shown("moreGamesPanel"));
		// Twenty selector buttons, one per team, matching the indices 0 to 19 used for character
		// keys elsewhere in this class.
		Assert.Equal(20, gs.selectorButtonsParent.GetComponentsInChildren<AspectRatioFitter>().Length);
		Assert.Same(gs.soccerJerseyTextureArr[2], Worn(gs.playerGO));
		// The first enemy is expected to wear a different jersey than the selected one.
		Assert.NotSame(gs.soccerJerseyTextureArr[2], Worn(gs.enemyGOArr[0]));
		Engine.Step();
		Assert.True(Shown("mainMenuPanel") && Shown("dailyBonusPanel"));
		// The first day's bonus of 25 on top of the 40 loaded coins gives 65.
		Assert.Equal("65", Text("coinText"));
	}

	[Fact]
	public void DailyBonusGivesFirstDaysCoinsAndCloses()
	{
		Engine.Step();
		Assert.Contains("pickprize sound", Heard());
		Assert.Equal("25", Text("coinBonusText"));
		Assert.True(Shown("bonusOk1"));
		Assert.False(Shown("bonusOk2"));
		Program.Run("click gameScript.newBonusPanelCloseClick");
		Assert.False(Shown("newCoinBonusPanel") || Shown("newTeamBonusPanel"));
	}

	[Fact]
	public void DailyBonusOnLaterDaysAndNotTwiceADay()
	{
		Engine.Step();
		// Running totals after days one to three: 25, then 25 plus 50, then 75 plus 100.
		int[] coins = { 25, 75, 175 };
		for (int day = 2; day <= 5; day++)
		{
			Program.Run("click gameScript.goToMainMenu");
			// Dating the last bonus a day back in invariant form lets the following resume count
			// as a new day.
			PlayerPrefs.SetString("lastBonus", DateTime.Now.AddDays(-1).ToString(CultureInfo.InvariantCulture));
			Program.Run("resume");
			Assert.True(Shown("bonusOk" + day));
			if (day <= 3)
				Assert.Equal("" + coins[day - 1], Text("coinText"));
			else
			{
				// Days four and five award a team instead of coins; the awarded index is read back
				// from its saved key.
				int team = PlayerPrefs.GetInt("bonus" + day + "Character");
				Assert.True(team > 0 && gameScript.boughtSoccerJersey[team]);
				Assert.Same(gs.soccerJerseyTextureArr[team], Worn(gs.playerGO));
				Assert.Equal(dataScript.soccerJerseyNames[team], gs.bonusOkImageGO[day - 1].transform.Find("dino/dinoText").GetComponent<Text>().text);
			}
		}
		// The two team bonuses are expected to differ.
		Assert.NotEqual(PlayerPrefs.GetInt("bonus4Character"), PlayerPrefs.GetInt("bonus5Character"));
		Program.Run("click gameScript.goToMainMenu");
		// A second resume on the same day shows no panel and leaves coins at 175.
		Program.Run("resume");
		Assert.False(Shown("dailyBonusPanel"));
		Assert.Equal("175", Text("coinText"));
	}

	[Fact]
	public void MenusShowStatsSelectorAndMain()
	{
		PlayerPrefs.SetInt("kick", 3);
		PlayerPrefs.SetInt("bronze", 2);
		Play();
		Program.Run("click gameScript.goToSettings");
		Assert.True(Shown("statsPanel"));
		Assert.Equal("3", Text("Text1"));
		Assert.Equal("2", Text("bronzeText"));
		Program.Run("click gameScript.goToSelector");
		Assert.False(Shown("statsPanel"));
		// The selector opens on team 0, which is already owned and selected.
		Assert.Equal("$1.99", Text("inappPrizeText"));
		Assert.Equal("Algeria", Text("teamNameText"));
		Program.Run("click gameScript.goToMainMenu");
		Assert.True(Shown("mainMenuPanel") && !Shown("selectorPanel"));
	}

	[Fact]
	public void SelectingAnOwnedTeamDressesThePlayer()
	{
		PlayerPrefs.SetInt("character3", 1);
		PlayerPrefs.Save();
		Restart();
		Play();
		Program.Run("click gameScript.goToSelector");
		Program.Run("click gameScript.seenCharacterChange 3");
		Assert.Equal("Colombia", Text("teamNameText"));
		Assert.Equal("Select", Text("buyText"));
		Assert.False(Shown("lockImage"));
		Program.Run("click gameScript.selectCharacterButtonClick");
		Assert.Equal("Selected", Text("buyText"));
		Assert.Same(gs.soccerJerseyTextureArr[3], Worn(gs.playerGO));
		Assert.Equal(3, PlayerPrefs.GetInt("selectedSoccerJersey"));
	}

	[Fact]
	public void SelectorWrapsAroundAndLockedTeamGoesToTheStore()
	{
		Play();
		Program.Run("click gameScript.goToSelector");
		Program.Run("click gameScript.seenCharacterChange -1");
		// Stepping back from team 0 wraps to the last team, whose name is kept as the scene spells
		// it.
		Assert.Equal("Switzland", Text("teamNameText"));
		Assert.Equal("Buy", Text("buyText"));
		Assert.True(Shown("lockImage"));
		Program.Run("click gameScript.seenCharacterChange 1");
		// Stepping forward again returns to team 0, the selected one.
		Assert.Equal("Selected", Text("buyText"));
		Program.Run("click gameScript.seenCharacterChange 1");
		// Clears earlier output so the cancelled purchase is the only message checked.
		Heard();
		Program.Run("click gameScript.selectCharacterButtonClick");
		Assert.Contains("unpaid, purchase cancelled", Heard());
		Assert.Equal("Buy", Text("buyText"));
		Assert.False(gameScript.boughtSoccerJersey[1]);
	}

	[Fact]
	public void CompletedPurchaseUnlocksAllTeamsAndHidesBanner()
	{
		Play();
		Heard();
		// Raises the store's purchase event directly with the first good and an empty payload, as
		// a completed purchase would.
		StoreEvents.OnMarketPurchase(Find<inappScript>().GetGoods()[0], "", new Dictionary<string, string>());
		Assert.True(Array.TrueForAll(gameScript.boughtSoccerJersey, b => b));
		Assert.Equal(1, PlayerPrefs.GetInt("character19"));
		Assert.Contains("banner hidden", Heard());
		Assert.Equal(1, PlayerPrefs.GetInt("noAds"));
	}

	[Fact]
	public void NewGameStartsTheTutorialKick()
	{
		Play();
		Heard();
		Program.Run("click gameScript.newGame");
		string heard = Heard();
		Assert.Contains("recording started", heard);
		Assert.Contains("whistle_2short sound", heard);
		Assert.Contains("game music", heard);
		Assert.True(Shown("ingameGamePanel") && Shown("coin"));
		Assert.Equal("0", Text("goalsText"));
		Assert.Equal("5", Text("countdownText"));
		Assert.Equal(dataScript.tutorialText, Text("tutorialText"));
		LineRenderer line = Camera.main.GetComponent<LineRenderer>();
		// The aiming line holds twelve points, the first at a fixed spot in front of the kick.
		Assert.Equal(12, line.positions.Length);
		Near(new Vector3(-31.3f, -0.42f, -4.5f), line.positions[0]);
		Near(gs.enemyBasePosGO.transform.position, gs.enemyGOArr[0].transform.position);
		// Enemies that are not in play are parked at x equal to 1000.
		Assert.Equal(1000f, gs.enemyGOArr[1].transform.position.x);
		Assert.Equal(1000f, gs.moveEnemyGOArr[0].transform.position.x);
		Assert.Equal(1, PlayerPrefs.GetInt("newGame"));
		// Where there is room, each moving enemy stands over a unit left of those before it, and each
		// standing one over a unit left of the moving ones and two units from the others.
		float room = gs.enemyBasePosGO.transform.position.x - 3f;
		for (int kick = 0; kick < 60; kick++)
		{
			Program.Run("enter goal");
			Program.Run("wait 31");
			// Starting at 1000 means parked enemies never lower the running minimum and are
			// skipped by the check.
			float left = 1000f;
			foreach (GameObject m in gs.moveEnemyGOArr)
			{
				// Checks stop once the leftmost moving enemy reaches base x minus 3, where no room
				// is left.
				if (left > room && m.transform.position.x < 999f)
					Assert.True(m.transform.position.x < left - 1f);
				left = Math.Min(left, m.transform.position.x);
			}
			// Standing enemies are checked in array order up to the first parked one.
			for (int i = 0; left > room && i < gs.enemyGOArr.Length && gs.enemyGOArr[i].transform.position.x < 999f; i++)
			{
				Vector3 p = gs.enemyGOArr[i].transform.position;
				Assert.True(p.x < left - 1f);
				for (int c = 0; c < i; c++)
					Assert.True((gs.enemyGOArr[c].transform.position - p).sqrMagnitude > 4f);
			}
		}
	}

	[Fact]
	public void SwipeKicksTheBallAlongTheCurve()
	{
		Play();
		Program.Run("click gameScript.newGame");
		Vector3 start = Find<ballScript>().transform.position;
		Heard();
		Program.Run("swipe 960,380 965,420 975,480 990,560 1000,620 1005,660");
		string heard = Heard();
		Assert.Contains("kick sound", heard);
		Assert.Contains("animation: playerBody Take 001", heard);
		Assert.Equal(1, PlayerPrefs.GetInt("kick"));
		Program.Run("wait 10");
		Assert.False(Find<ballScript>().GetComponent<Rigidbody>().isKinematic);
		// After the swipe the ball is expected to have travelled more than one unit toward smaller
		// x.
		Assert.True(Find<ballScript>().transform.position.x < start.x - 1f);
	}

	[Fact]
	public void BallCollisionsWithEnemiesGateAndWall()
	{
		Play();
		Program.Run("click gameScript.newGame");
		Program.Run("swipe 960,380 990,560 1005,660");
		Heard();
		Program.Run("hit enemy1");
		Assert.Contains("animation: jumpOfEnemy1", Heard());
		// Hitting a standing enemy plays its jump and switches gravity on for the ball.
		Assert.True(Find<ballScript>().GetComponent<Rigidbody>().useGravity);
		Program.Run("hit enemy_move1");
		string heard = Heard();
		Assert.Contains("kick sound", heard);
		Assert.DoesNotContain("animation", heard);
		// Both enemy hits are counted, giving 2.
		Assert.Equal(2, PlayerPrefs.GetInt("hit"));
		Vector3 gate = GameObject.Find("kapu").transform.position;
		Program.Run("hit kapu");
		Assert.NotEqual(gate, GameObject.Find("kapu").transform.position);
		Program.Run("wait 5");
		// The gate shakes on a hit and is back in place after 5 waits.
		Near(gate, GameObject.Find("kapu").transform.position);
		Program.Run("hit wall");
		Assert.True(Find<ballScript>().GetComponent<Rigidbody>().isKinematic);
		// Hitting the wall resets the ball: kinematic again and placed 0.6 units left of the
		// player.
		Near(gs.playerGO.transform.position + new Vector3(-0.6f, 0f, 0f), Find<ballScript>().transform.position);
	}

	[Fact]
	public void BallTriggersCoinAndGoal()
	{
		Play();
		Program.Run("click gameScript.newGame");
		Heard();
		Program.Run("enter coin");
		Assert.Contains("coin sound", Heard());
		// The first day's 25 coins plus one picked-up coin gives 26.
		Assert.Equal("26", Text("coinText"));
		Assert.False(Shown("coin"));
		Assert.Equal(1, PlayerPrefs.GetInt("colllectedCoins"));
		Program.Run("enter goal");
		string heard = Heard();
		Assert.Contains("goal sound", heard);
		Assert.Contains("animation: supporters", heard);
		Assert.Equal("1", Text("goalsText"));
		Assert.False(Camera.main.GetComponent<LineRenderer>().enabled);
		Program.Run("wait 15");
		Assert.Contains("crowd_excited sound", Heard());
		Program.Run("wait 16");
		Assert.False(Shown("tutorial"));
		Assert.True(Shown("coin"));
		// After the pause the next kick is set up: the coin is back and the tutorial enemy is
		// parked.
		Assert.Equal(1000f, gs.enemyGOArr[0].transform.position.x);
	}

	[Fact]
	public void MovingEnemyWalksToAndFroAndStops()
	{
		moveEnemyGOScript enemy = gs.moveEnemyGOArr[0].GetComponent<moveEnemyGOScript>();
		// Walks between z 0 and z -4.
		enemy.setMove(new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, -4f));
		Program.Run("wait 25");
		// Halfway after 25 waits and at the far end after 50, so the walk takes 50 waits each way.
		Near(new Vector3(0f, 0f, -2f), enemy.transform.position);
		Program.Run("wait 25");
		Near(new Vector3(0f, 0f, -4f), enemy.transform.position);
		Program.Run("wait 45");
		Vector3 back = enemy.transform.position;
		// After 45 more waits it is on the way back, within one unit of the start.
		Assert.True(back.z > -1f);
		enemy.stopMove();
		Program.Run("wait 10");
		// stopMove freezes the enemy where it stands.
		Assert.Equal(back, enemy.transform.position);
	}

	[Fact]
	public void CountdownEndsTheRunWithANewBest()
	{
		Play();
		Program.Run("click gameScript.newGame");
		Program.Run("enter goal");
		Program.Run("wait 31");
		Heard();
		Program.Run("wait 150");
		Assert.Contains("particles: meteors", Heard());
		// After 150 waits the meteors start and the countdown ring is less than half full.
		Assert.True(gs.countdownImage.fillAmount < 0.5f);
		Program.Run("wait 110");
		string heard = Heard();
		Assert.True(Shown("endGamePanel") && !Shown("ingameGamePanel"));
		Assert.Contains("whistle_long sound", heard);
		Assert.Contains("recording stopped", heard);
		Assert.Contains("win music", heard);
		Assert.Contains("particles: bestScoreParticles", heard);
		// One goal beats the empty best score, so it becomes the new best and plays win music.
		Assert.Equal("1", Text("bestScoreText"));
		Assert.Equal(1, PlayerPrefs.GetInt("lastScore"));
	}

	[Fact]
	public void MedalPerFiftyGoalsAndNoNewBestBelowIt()
	{
		Play();
		Program.Run("click gameScript.newGame");
		for (int i = 0; i < 50; i++)
		{
			Program.Run("enter goal");
			Program.Run("wait 31");
		}
		// 210 more waits end the run after the last goal.
		Program.Run("wait 210");
		// Fifty goals earn bronze, and the medal is counted in preferences.
		Assert.Equal("bronze", gs.medalImage.sprite.name);
		Assert.Equal(1, PlayerPrefs.GetInt("bronze"));
		Program.Run("click gameScript.newGame");
		Heard();
		// A run with no goals ends with menu music, no new best and no medal, leaving the bronze
		// count at 1.
		Program.Run("wait 260");
		string heard = Heard();
		Assert.Contains("menu music", heard);
		Assert.DoesNotContain("win music", heard);
		Assert.Equal("50", Text("bestScoreText"));
		Assert.Equal("0", Text("lastScoreText"));
		Assert.Equal("no medal", gs.medalImage.sprite.name);
		Assert.Equal(1, PlayerPrefs.GetInt("bronze"));
	}

	[Fact]
	public void EndPanelContinuesTheRunAfterAVideo()
	{
		PlayToEnd();
		Program.Run("click gameScript.endGamePlayButton");
		Assert.True(Shown("continuePanel"));
		Program.Run("click watchAdForCoins.adForContinueButtonClick");
		Assert.True(Shown("ingameGamePanel") && !Shown("endGamePanel"));
		// Continuing keeps the run's goal count instead of starting over.
		Assert.Equal("1", Text("goalsText"));
	}

	[Fact]
	public void ContinueOnlyOnceARunAndOnlyWithALoadedVideo()
	{
		PlayToEnd();
		Program.Run("click gameScript.endGamePlayButton");
		Program.Run("click watchAdForCoins.adForContinueButtonClick");
		Program.Run("wait 260");
		// A second end in the same run skips the continue offer and starts a new run at zero
		// goals.
		Program.Run("click gameScript.endGamePlayButton");
		Assert.False(Shown("continuePanel"));
		Assert.Equal("0", Text("goalsText"));
		Program.Run("wait 260");
		// Spending the video on coins before the end leaves nothing for continuing, so the play
		// button starts a run directly.
		Find<watchAdForCoins>().watchAdButtonClick();
		gs.endGamePlayButton();
		Assert.False(Shown("continuePanel"));
		Assert.True(Shown("ingameGamePanel"));
	}

	[Fact]
	public void WatchingAnAdGivesCoins()
	{
		Play();
		Assert.Equal("Watch Ad for 75 coins", Text("watchAdText"));
		Find<watchAdForCoins>().watchAdButtonClick();
		// Sound is muted while the video plays and restored when the reward is paid on the next
		// frame.
		Assert.Equal(0f, AudioListener.volume);
		Engine.Step();
		// 25 from the daily bonus plus 75 for the video gives 100.
		Assert.Equal("100", Text("coinText"));
		Assert.Equal(1f, AudioListener.volume);
		Assert.False(Shown("watchAdButton"));
	}

	[Fact]
	public void AdRewardNeedsFinishedAndClosedAndButtonWaitsAMinute()
	{
		Play();
		watchAdForCoins ads = Find<watchAdForCoins>();
		ads.watchAdButtonClick();
		ads.onRewardedVideoFinished(1, "reward");
		Assert.Equal("25", Text("coinText"));
		ads.onRewardedVideoClosed();
		// The reward is paid only when the video has both finished and closed.
		Assert.Equal("100", Text("coinText"));
		Engine.Step();
		dataScript.lastAdDateTime = DateTime.Now.AddSeconds(-30);
		Engine.Step();
		// The button stays hidden 30 seconds after an ad and returns once the last ad is two
		// minutes old.
		Assert.False(Shown("watchAdButton"));
		dataScript.lastAdDateTime = DateTime.Now.AddMinutes(-2);
		Engine.Step();
		Assert.True(Shown("watchAdButton"));
	}

	[Fact]
	public void BannerShownUnlessNoAds()
	{
		// With no preference set, start-up shows the banner.
		Assert.Contains("banner shown", Heard());
		PlayerPrefs.SetInt("noAds", 1);
		PlayerPrefs.Save();
		Restart();
		string heard = Heard();
		Assert.Contains("banner hidden", heard);
		Assert.DoesNotContain("banner shown", heard);
	}

	[Fact]
	public void SoundButtonTogglesSoundAndMusic()
	{
		Play();
		AudioSource menu = GameObject.Find("menu music").GetComponent<AudioSource>();
		Assert.True(menu.isPlaying);
		Program.Run("click soundScript.changeSoundButtonClick");
		Assert.Equal(0, PlayerPrefs.GetInt("soundOn"));
		Assert.Equal("sound off", soundScript.soundButtonImage.sprite.name);
		Assert.False(menu.isPlaying);
		Heard();
		soundScript.playSound(soundScript.soundTypes.kick);
		soundScript.playMusic(soundScript.musicTypes.game);
		Engine.Step();
		// With sound off, no audio is reported even for explicit requests.
		Assert.DoesNotContain("audio", Heard());
		Program.Run("click soundScript.changeSoundButtonClick");
		Assert.Equal("sound on", soundScript.soundButtonImage.sprite.name);
		// Turning sound back on resumes the menu music.
		Assert.Contains("menu music", Heard());
		soundScript.playSound(soundScript.soundTypes.goal);
		soundScript.playSound(soundScript.soundTypes.crowd_excited);
		// Two sounds asked for in the same frame are both played.
		Engine.Step();
		string heard = Heard();
		Assert.Contains("goal sound", heard);
		Assert.Contains("crowd_excited sound", heard);
	}

	[Fact]
	public void DataButtonsOpenPagesAndPanels()
	{
		Play();
		Heard();
		Program.Run("click dataScript.facebookButtonClick");
		Program.Run("click dataScript.twitterButtonClick");
		Program.Run("click dataScript.youtubeButtonClick");
		string heard = Heard();
		// Each social button opens its own page.
		Assert.Contains("url opened: http://quarora.com/facebook", heard);
		Assert.Contains("url opened: http://quarora.com/twitter", heard);
		Assert.Contains("url opened: http://quarora.com/youtube", heard);
		Program.Run("click dataScript.moreGamesButtonClick");
		Assert.True(Shown("moreGamesPanel"));
		Heard();
		Program.Run("click dataScript.gameCenterButtonClick");
		Assert.Contains("click sound", Heard());
	}

	[Fact]
	public void EveryplayRecordsAndShares()
	{
		EveryPlayHelperScript helper = Find<EveryPlayHelperScript>();
		helper.everyplayStart();
		Assert.True(Everyplay.IsRecording());
		helper.everyplayStop();
		Assert.False(Everyplay.IsRecording());
		helper.everyplayButtonClick();
		gs.everyplayButtonClick();
		string heard = Heard();
		Assert.Contains("everyplay shown", heard);
		Assert.Contains("sharing window shown", heard);
	}

	[Fact]
	public void FaderSwitchesAtFullCoverAndAppendsWithPlus()
	{
		Image overlay = Find<faderScript>().faderImg;
		GameObject a = new GameObject("a"), b = new GameObject("b"), c = new GameObject("c");
		a.SetActive(false);
		// Object a starts hidden; the fade is to show a and hide b.
		faderScript.fadeNow(new List<GameObject> { a }, new List<GameObject> { b });
		Program.Run("wait 10");
		// Passing true appends c to the objects to hide instead of replacing the first request.
		faderScript.fadeNow(new List<GameObject>(), new List<GameObject> { c }, true);
		Program.Run("wait 14");
		Assert.True(overlay.gameObject.activeSelf && !a.activeSelf);
		Program.Run("wait 1");
		// The switch happens at full cover, 25 waits after the first call: a is shown, b and c
		// hidden.
		Assert.True(a.activeSelf && !b.activeSelf && !c.activeSelf);
		Program.Run("wait 26");
		// The overlay is gone 26 waits after the switch.
		Assert.False(overlay.gameObject.activeSelf);
		faderScript.fadeNow(new List<GameObject> { b }, new List<GameObject>());
		Program.Run("wait 10");
		// Without the append flag the second call replaces the first, so b stays hidden and only c
		// is shown.
		faderScript.fadeNow(new List<GameObject> { c }, new List<GameObject>());
		Program.Run("wait 25");
		Assert.True(c.activeSelf && !b.activeSelf);
	}

	[Fact]
	public void CameraShakesOnKickAndReturns()
	{
		Transform cam = Camera.main.transform;
		Vector3 start = cam.position;
		dataScript.camQuake.cameraMove();
		Engine.Step();
		Assert.NotEqual(start, cam.position);
		// Each shake offset stays within 0.2 units (0.04 squared) of the start, and the camera is
		// back after 5 waits.
		Assert.True((cam.position - start).sqrMagnitude <= 0.04f);
		Program.Run("wait 5");
		Assert.Equal(start, cam.position);
	}

	[Fact]
	public void DecorationBobsUpAndDown()
	{
		Transform arrow = Find<upDownMoveGameObjectScript>().transform;
		float baseY = arrow.position.y;
		Engine.Step();
		Assert.True(arrow.position.y > baseY);
		int steps = 1;
		while (arrow.position.y > baseY && steps < 100)
		{
			Engine.Step();
			steps++;
		}
		// The way back to base takes more than two and fewer than a hundred frames.
		Assert.True(steps > 2 && steps < 100);
		Program.Run("wait 40");
		// After 40 more waits the arrow is expected exactly at its base height.
		Assert.Equal(baseY, arrow.position.y);
	}

	[Fact]
	public void ShadowStaysAboveTheBall()
	{
		Play();
		Program.Run("click gameScript.newGame");
		Program.Run("swipe 960,380 990,560 1005,660");
		Transform ball = Find<ballScript>().transform;
		Transform shadow = ball.Find("shadow");
		// The shadow sits half a unit above the ball and lies flat, turned 90 degrees about x.
		Near(ball.position + new Vector3(0f, 0.5f, 0f), shadow.position);
		Assert.Equal(Quaternion.Euler(new Vector3(90f, 0f, 0f)), shadow.rotation);
	}

	[Fact]
	public void DataCallsSaveCoinsTimesAndSound()
	{
		dataScript.addCoins(10);
		Assert.Equal("10", Text("coinText"));
		Assert.True(dataScript.canBuyThis(10));
		Assert.False(dataScript.canBuyThis(11));
		dataScript.soundOnBool = false;
		// The times and the bonus day are read back after the device's language changes.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		dataScript.startShowAd();
		dataScript.startShowFreeGift();
		Engine.Step();
		CultureInfo.CurrentCulture = new CultureInfo("en-US");
		Restart();
		Engine.Step();
		// Restores the invariant culture so the following tests are not affected.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Assert.False(Shown("dailyBonusPanel"));
		// The 10 added coins plus the first day's 25 paid by the step at 594 give 35, and no
		// second bonus the same day.
		Assert.Equal("35", Text("coinText"));
		Assert.True(DateTime.Now - dataScript.lastAdDateTime < TimeSpan.FromMinutes(1));
		Assert.True(DateTime.Now - dataScript.lastFreeGiftDateTime < TimeSpan.FromMinutes(1));
		Assert.False(dataScript.soundOnBool);
	}

	[Fact]
	public void CurverSamplesTheCurveBetweenTheEnds()
	{
		Vector3[] p = { new Vector3(0f, 0f, 0f), new Vector3(1f, 2f, 0f), new Vector3(2f, 0f, 0f) };
		Vector3[] curve = Curver.MakeSmoothCurve(p, 2f);
		// Three points with a smoothness of 2 give six samples, the first and last on the end
		// points.
		Assert.Equal(6, curve.Length);
		Near(p[0], curve[0]);
		Near(p[2], curve[5]);
		// The second sample at smoothness 0.5 is where the quadratic Bézier of these control
		// points stands at t = 0.5: 0.25 p0 + 0.5 p1 + 0.25 p2 = (1, 1, 0).
		Near(new Vector3(1f, 1f, 0f), Curver.MakeSmoothCurve(p, 0.5f)[1]);
	}
}
