/*
 * Plays sound effects and music from AudioSources found under tagged scene objects, and keeps the
 * sound toggle button's sprite in step with dataScript.soundOnBool. The public static play and
 * stop methods only record requests in static fields, and Update carries them out once per frame
 * through the methods ending in 2, which touch the AudioSources. Every static method reaches the
 * scene through the instance stored in Awake, so an instance must have woken before any of them is
 * called.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/**
 * Soundler icin yardimci script.
 * 
 * Baska script'ten bu script'in variable'larina istedigimiz zaman rahatca erisebilmek 
 * icin static olarak tanimladiklarimiz var.
 * 
 */
public class soundScript : MonoBehaviour {

	private static soundScript myself; //public olarak tanimlamayalim. Csci digerlerinde bunun instance'i olusurken hata veriyor.
	/// <summary>
	/// The switches map these values to array indices through the constants below, not through
	/// their enum order.
	/// </summary>
	public enum soundTypes{coin, goal, click, kick, whistle_2short, whistle_long, pickprize, crowd_excited, crowd_stable, final_countdown};
	public enum musicTypes{menu, win, game};
	[HideInInspector]
	public AudioSource[] sounds; //Tag: sound
	[HideInInspector]
	public AudioSource[] musics; //Tag: sound2

	public static Image soundButtonImage;
	public Sprite[] soundSprite;

	/// <summary>
	/// winMusic, gameAmbient and menuMusic index musics; the rest index sounds, so winMusic and
	/// crowd_stable can both be 1 without clashing.
	/// </summary>
	private static int winMusic=1;
	private static int gameAmbient=2;
	private static int crowd_stable=1;
	private static int crowd_excited=2;
	private static int menuMusic=0;
	private static int coin=3;
	private static int goal=4;
	private static int kick=5;
	private static int whistle_2short=6;
	private static int whistle_long=7;
	private static int pickprize=8;
	private static int finalCountDown=9;
	private static int click=0;
	
	private void Awake () {
		myself = this;
		soundButtonImage = GameObject.FindGameObjectWithTag("soundButtonImage").GetComponent<Image>();
		// The index constants depend on the child order under the tagged objects, since that is
		// the order these arrays are filled in.
		sounds = GameObject.FindGameObjectWithTag("sound").GetComponentsInChildren<AudioSource>();
		musics = GameObject.FindGameObjectWithTag("sound2").GetComponentsInChildren<AudioSource>();
	}

	public void changeSoundButtonClick(){
		dataScript.soundOnBool = !dataScript.soundOnBool;
		refreshSoundButtonImage();
		// The click is only queued and is checked against soundOnBool when Update runs, so it is
		// heard when sound is turned on but not when it is turned off.
		playSound(soundTypes.click);
		if (dataScript.soundOnBool){
			playMusic(musicTypes.menu);
		}else {
			stopMusic();
		}
	}

	public static void refreshSoundButtonImage(){
		// Sprite 0 shows the on state and sprite 1 the off state.
		soundButtonImage.sprite = myself.soundSprite[dataScript.soundOnBool?0:1];
	}

	public static void playMusic (musicTypes i) {
		// Only the last music request in a frame is kept and played.
		playM = (int)i;
	}
	public static void playMusic2 (musicTypes i) {
		if (dataScript.soundOnBool)
			switch (i) {
				case musicTypes.menu:
					myself. musics[menuMusic].Play ();
					break;
				case musicTypes.win:
					myself.musics[winMusic].Play ();
					break;
				case musicTypes.game:
					// The ambient track keeps playing rather than restarting when it is requested
					// again.
					if(!myself.musics[gameAmbient].isPlaying)
						myself.musics[gameAmbient].Play ();
					break;
			}
	}
	public static void stopMusic(){
		stopM = 0;
	}
	public static void stopMusic2(){
		foreach (AudioSource a in myself.musics){
			a.Stop();
		}
	}

	public static void playSound (soundTypes i) {
		// Every request in a frame is kept, so several effects can start together.
		playS.Add ((int)i);
	}
	public static void playSound2 (soundTypes i) {
		if (dataScript.soundOnBool) {
			switch (i) {
				case soundTypes.click:
					myself.sounds[click].Play ();
					break;
				case soundTypes.coin:
					myself.sounds[coin].Play ();
					break;
				case soundTypes.goal:
					myself.sounds[goal].Play ();
					break;
				case soundTypes.kick:
					myself.sounds[kick].Play ();
					break;
				case soundTypes.whistle_2short:
					myself.sounds[whistle_2short].Play ();
					break;
				case soundTypes.whistle_long:
					myself.sounds[whistle_long].Play ();
					break;
				case soundTypes.pickprize:
					myself.sounds[pickprize].Play ();
					break;
				case soundTypes.final_countdown:
					myself.sounds[finalCountDown].Play ();
					break;
				case soundTypes.crowd_stable:
					myself.sounds[crowd_stable].Play ();
					break;
				case soundTypes.crowd_excited:
					// Like the ambient track, the excited crowd is not restarted while it plays.
					if(!myself.sounds[crowd_excited].isPlaying)
						myself.sounds[crowd_excited].Play ();
					break;
			}
		}
	}

	/// <summary>
	/// A value of -1 means nothing is pending.
	/// </summary>
	private static int stopS = -1;
	private static int stopM = -1;
	private static List<int> playS = new List<int> ();
	private static int playM = -1;
	/// <summary>
	/// Stops run before plays, so a stop and a play of the same source in one frame leave it
	/// playing.
	/// </summary>
	private void Update(){
		if (stopS > -1) {
			stopSound2 ((soundTypes)stopS);
		}
		stopS = -1; 
		
		if (stopM > -1) {
			stopMusic2 ();
		}
		stopM = -1; 
		
		foreach (int s in playS) {
			playSound2 ((soundTypes)s);
		}
		playS.Clear (); 
		
		if (playM > -1) {
			playMusic2 ((musicTypes)playM);
		}
		playM = -1; 
	}

	public static void stopSound(soundTypes i){
		stopS = (int)i;
	}

	/// <summary>
	/// Unlike playSound2, stopping ignores soundOnBool, so sources can be stopped after sound is
	/// turned off.
	/// </summary>
	public static void stopSound2(soundTypes i){
			switch (i) {
				case soundTypes.click:
					myself.sounds[click].Stop ();
					break;
				case soundTypes.coin:
					myself.sounds[coin].Stop ();
					break;
				case soundTypes.goal:
					myself.sounds[goal].Stop ();
					break;
				case soundTypes.kick:
					myself.sounds[kick].Stop ();
					break;
				case soundTypes.whistle_2short:
					myself.sounds[whistle_2short].Stop ();
					break;
				case soundTypes.whistle_long:
					myself.sounds[whistle_long].Stop ();
					break;
				case soundTypes.pickprize:
					myself.sounds[pickprize].Stop ();
					break;
				case soundTypes.final_countdown:
					myself.sounds[finalCountDown].Stop ();
					break;
				case soundTypes.crowd_stable:
					myself.sounds[crowd_stable].Stop ();
					break;
				case soundTypes.crowd_excited:
					myself.sounds[crowd_excited].Stop ();
					break;
			}
	}
}
