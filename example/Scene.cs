/*
 * The host's part of the scene that Unity would load: every object, tag, component and field the
 * scripts look up or use, with blank placeholder art. The example and the tests build it the same
 * way; Build ends by loading it (Awake, then Start).
 */
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
	static GameObject Make(string name, GameObject parent, string tag = "Untagged")
	{
		GameObject g = new GameObject(name);
		g.tag = tag;
		if (parent != null)
			g.transform.SetParent(parent.transform);
		return g;
	}
	static T Add<T>(string name, GameObject parent, string tag = "Untagged") where T : Component, new()
	{
		return Make(name, parent, tag).AddComponent<T>();
	}
	static Text Label(string name, GameObject parent, string text = "", string tag = "Untagged")
	{
		Text t = Add<Text>(name, parent, tag);
		t.text = text;
		return t;
	}
	/// <summary>
	/// Each sprite is a blank placeholder carrying only its name, in argument order. So
	/// soundSprite[0] is "sound on", and medalSpriteArr runs from "no medal" at 0 to "gold" at 3.
	/// </summary>
	static Sprite[] Sprites(params string[] names)
	{
		Sprite[] s = new Sprite[names.Length];
		for (int i = 0; i < names.Length; i++)
			s[i] = new Sprite { name = names[i] };
		return s;
	}
	/// <summary>
	/// Gives exactly one material, whose mainTexture is null until a script sets one. PrintScreen
	/// reads materials[0].mainTexture.name of playerBody and enemy1, so both need this material and
	/// a texture by then.
	/// </summary>
	static void Dress(GameObject g)
	{
		g.AddComponent<Renderer>().materials = new Material[] { new Material(Shader.Find("Standard")) };
	}
	/// <summary>
	/// A "dino" child holding an Image and a Text, built the same way under each of the five daily
	/// bonus marks and under the new-team bonus panel.
	/// </summary>
	static GameObject Dino(GameObject parent)
	{
		GameObject dino = Make("dino", parent);
		Add<Image>("dinoImage", dino);
		Label("dinoText", dino);
		return dino;
	}

	public static void Build(string prefsFile)
	{
		// Reset empties the object list and pending callbacks and stops the engine. Scripts added
		// below are therefore not woken one by one; they all get Awake, then Start, only at
		// Engine.Load on the last line, after every field is wired.
		Engine.Reset();
		// Setting the file reads the saved prefs at once, so they are in place before any script's
		// Awake or Start can read them.
		PlayerPrefs.file = prefsFile;

		dataScript data = Add<dataScript>("data", null);
		soundScript sound = Add<soundScript>("sound", null);
		sound.soundSprite = Sprites("sound on", "sound off");
		faderScript fader = Add<faderScript>("fader", null);
		gameScript gs = Add<gameScript>("game", null);
		watchAdForCoins ads = Add<watchAdForCoins>("ads", null);
		ads.gs = gs;
		Add<inappScript>("inapp", null);
		Add<EveryPlayHelperScript>("everyplay", null);
		// The sound effects hang under an object tagged "sound", and the music under one tagged
		// "sound2", each child named after its clip. The music sources loop, so they count as
		// playing until stopped.
		GameObject sounds = Make("sounds", null, "sound");
		foreach (string n in new string[] { "click", "crowd_stable", "crowd_excited", "coin", "goal", "kick", "whistle_2short", "whistle_long", "pickprize", "final_countdown" })
			Add<AudioSource>(n + " sound", sounds);
		GameObject musics = Make("musics", null, "sound2");
		foreach (string n in new string[] { "menu", "win", "game" })
			Add<AudioSource>(n + " music", musics).loop = true;

		// The field: camera behind the player, looking along -x at the gate.
		GameObject cam = Make("Main Camera", null, "MainCamera");
		cam.AddComponent<Camera>();
		cam.AddComponent<cameraKickScript>();
		cam.transform.position = new Vector3(-24f, 9f, -3f);
		cam.transform.rotation = Quaternion.Euler(new Vector3(35f, -90f, 0f));
		// The box spans x from -60 to 0 and z from -30 to 30, and its top lies at -0.92 + 0.5 =
		// -0.42. That is the y of the player and enemy bases, so things placed there stand on the
		// pitch, and a ray from the camera through the screen can meet it.
		BoxCollider pitch = Add<BoxCollider>("pitch", null);
		pitch.transform.position = new Vector3(-30f, -0.92f, 0f);
		pitch.size = new Vector3(60f, 1f, 60f);
		gs.playerBasePosGO = Make("playerBasePos", null);
		gs.playerBasePosGO.transform.position = new Vector3(-30.7f, -0.42f, -4.5f);
		gs.enemyBasePosGO = Make("enemiesBasePos", null);
		gs.enemyBasePosGO.transform.position = new Vector3(-36f, -0.42f, -3f);
		gs.coinBasePosGO = Make("coinBasePos", null);
		gs.coinBasePosGO.transform.position = new Vector3(-38f, 0.3f, -2f);
		gs.playerGO = Make("player", null);
		GameObject body = Make("playerBody", gs.playerGO);
		body.AddComponent<Animator>();
		Dress(body);
		// Five standing enemies named enemy1 to enemy5, each with its own material and a
		// jumpOfEnemy child carrying an Animation.
		gs.enemyGOArr = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			gs.enemyGOArr[i] = Make("enemy" + (i + 1), null);
			Dress(gs.enemyGOArr[i]);
			Add<Animation>("jumpOfEnemy" + (i + 1), gs.enemyGOArr[i]);
		}
		gs.moveEnemyGOArr = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			gs.moveEnemyGOArr[i] = Make("enemy_move" + (i + 1), null);
			gs.moveEnemyGOArr[i].AddComponent<moveEnemyGOScript>();
			Dress(gs.moveEnemyGOArr[i]);
		}
		gs.coinGO = Add<SphereCollider>("coin", null).gameObject;
		// The gate's place is set before Engine.Load, because gateScript's Start keeps it as the
		// point its shake returns to.
		GameObject gate = Add<gateScript>("kapu", null).gameObject;
		gate.transform.position = new Vector3(-42f, 0.8f, -2f);
		gs.netArr = new Cloth[] { Add<Cloth>("netBack", gate), Add<Cloth>("netSide", gate) };
		// A box 1 deep, 2.4 high and 7.3 wide, just behind the gate. It spans x from -43 to -42
		// and z from -5.65 to 1.65.
		BoxCollider goal = Add<BoxCollider>("goal", null);
		goal.transform.position = new Vector3(-42.5f, 0.8f, -2f);
		goal.size = new Vector3(1f, 2.4f, 7.3f);
		Make("wall", null);
		Add<upDownMoveGameObjectScript>("arrow", null).transform.position = new Vector3(-42f, 3f, -2f);
		gs.supportersAnim = Add<Animation>("supporters", null);
		gs.meteors = Add<ParticleSystem>("meteors", null);

		// Assets: placeholders, and the prefabs under an inactive holder.
		gs.soccerJerseyTextureArr = new Texture[20];
		gs.soccerJerseySpriteArr = new Sprite[20];
		// Textures and sprites share dataScript.soccerJerseyNames, index for index, so the names
		// list needs at least 20 entries.
		for (int i = 0; i < 20; i++)
		{
			gs.soccerJerseyTextureArr[i] = new Texture { name = dataScript.soccerJerseyNames[i] };
			gs.soccerJerseySpriteArr[i] = new Sprite { name = dataScript.soccerJerseyNames[i] };
		}
		gs.medalSpriteArr = Sprites("no medal", "bronze", "silver", "gold");
		GameObject prefabs = Make("prefabs", null);
		// The holder is inactive, so Find, FindObjectsOfType and Broadcast skip the prefabs, and
		// their scripts get no Awake or Start. An Instantiate copy has no parent and keeps the
		// ball's own active flag, so it comes to life in play.
		prefabs.SetActive(false);
		gs.ballGOPrefab = Add<SphereCollider>("ball", prefabs).gameObject;
		gs.ballGOPrefab.GetComponent<SphereCollider>().radius = 0.11f;
		gs.ballGOPrefab.AddComponent<Rigidbody>();
		gs.ballGOPrefab.AddComponent<ballScript>();
		ProjectorPosition shadow = Add<ProjectorPosition>("shadow", gs.ballGOPrefab);
		shadow.pos = true;
		shadow.origRotation = new Vector3(90f, 0f, 0f);
		gs.selectorButtonPrefab = Make("selectorButton", prefabs);
		// The selector button's picture child is named selectableImage, which PrintScreen leaves
		// out.
		Add<AspectRatioFitter>("selectableImage", gs.selectorButtonPrefab).gameObject.AddComponent<Image>();

		// The screen.
		GameObject canvas = Make("Canvas", null);
		Label("coinText", canvas, "", "coinText");
		gs.bestScoreText = Label("bestScoreText", canvas);
		gs.lastScoreText = Label("lastScoreText", canvas);
		fader.faderImg = Add<Image>("faderImage", canvas);
		gs.mainMenuPanelGO = Make("mainMenuPanel", canvas);
		Add<Image>("soundButton", gs.mainMenuPanelGO, "soundButtonImage");
		ads.guiForButton = Make("watchAdButton", gs.mainMenuPanelGO);
		ads.buttonText = Label("watchAdText", ads.guiForButton);
		gs.ingameGamePanelGO = Make("ingameGamePanel", canvas);
		gs.goalsText = Label("goalsText", gs.ingameGamePanelGO);
		gs.countdownText = Label("countdownText", gs.ingameGamePanelGO);
		gs.countdownImage = Add<Image>("countdownImage", gs.ingameGamePanelGO);
		gs.countdownImage.sprite = new Sprite { name = "clock" };
		gs.tutorialGO = Make("tutorial", gs.ingameGamePanelGO);
		Label("tutorialText", gs.tutorialGO);
		gs.endGamePanelGO = Make("endGamePanel", canvas);
		gs.medalImage = Add<Image>("medalImage", gs.endGamePanelGO);
		Add<ParticleSystem>("bestScoreParticles", gs.endGamePanelGO);
		gs.statsPanelGO = Make("statsPanel", canvas);
		// Named just "Panel", so PrintScreen does not list it among the panels.
		GameObject stats = Make("Panel", gs.statsPanelGO);
		Label("bronzeText", stats);
		Label("silverText", stats);
		Label("goldText", stats);
		// Each caption label "Text" + i + i holds an empty child "Text" + i. For i = 2, "Text22"
		// reads "Goals" and contains "Text2".
		string[] captions = { "Best score", "Kicks", "Goals", "Games", "Coins collected", "Last score", "Hits" };
		for (int i = 0; i < 7; i++)
			Label("Text" + i, Label("Text" + i + i, stats, captions[i]).gameObject);
		gs.selectorPanelGO = Make("selectorPanel", canvas);
		gs.selectorButtonsParent = Make("selectorButtons", gs.selectorPanelGO);
		gs.teamNameText = Label("teamNameText", gs.selectorPanelGO);
		gs.currentTeamButtonGO = Make("currentTeamButton", gs.selectorPanelGO);
		Add<Image>("teamImage", gs.currentTeamButtonGO);
		Add<Image>("lockImage", gs.currentTeamButtonGO).sprite = new Sprite { name = "lock" };
		Label("buyText", gs.currentTeamButtonGO);
		gs.inappPrizeText = Label("inappPrizeText", gs.selectorPanelGO);
		gs.continuePanelGO = Make("continuePanel", canvas);
		Label("continueText", gs.continuePanelGO, "Watch a video to continue");
		gs.dailyBonusPanelGO = Make("dailyBonusPanel", canvas);
		gs.bonusOkImageGO = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			gs.bonusOkImageGO[i] = Make("bonusOk" + (i + 1), gs.dailyBonusPanelGO);
			Dino(gs.bonusOkImageGO[i]);
		}
		// Each new-bonus panel gets a child named "Image": a coin text under the first, a dino
		// under the second.
		gs.newBonusPanelGO = new GameObject[] { Make("newCoinBonusPanel", gs.dailyBonusPanelGO), Make("newTeamBonusPanel", gs.dailyBonusPanelGO) };
		Label("coinBonusText", Make("Image", gs.newBonusPanelGO[0]));
		Dino(Make("Image", gs.newBonusPanelGO[1]));
		Make("moreGamesPanel", canvas, "moreGamesGO");

		// Wakes every active script, then starts each one, in the order the objects were made.
		Engine.Load();
	}
}
