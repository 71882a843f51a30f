/*
 * Runs a level's win and lose rules: Start resets the static Hit_Body counters and flags shared
 * with the enemy scripts, and Update checks them every frame. On the first result it sets
 * isGameOverScreenIsShowing and schedules boolCompleteLevel or boolGameOver through Invoke, which
 * show the dialog, freeze time and wire its buttons. Levels 5 and 7 add a countdown in GameTimer
 * that fails the level when it runs out.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;

public class GameManeger : MonoBehaviour 
{
	/// <summary>
	/// Level Manager Script which controls the Level of the Doubt
	/// </summary>
	public  	int levelNo;
	public		 Camera gunCam;
	/// <summary>
	/// Treated as the last level; a win on it turns the next button into a home button routed to
	/// homeScreen.
	/// </summary>
	private 	int totalLevel=7;//Total levels
	public static int currentLevel;
	private   GunHanddle gunHanddle;
	public GameObject levelComp;
	public GameObject gameOver;
	public GameObject loadingDialog;
	public GameObject gODialogDescription;
	public GameObject gORetryBtn;
	public GameObject gOHomeBtn;
	public GameObject nLnextLevelBtn;
	public GameObject nLRetryBtn;
	public AudioClip deadSound;
	public AudioClip levelCompSound;
	public AudioClip levelFailSound;
	bool killedPlayer=true;
	public bool isLevelSuccess =false;
	public GameObject pauseDialog;
	public GameObject pauseButtn;
	public GameObject pauseResumeButton;
	public GameObject pauseHomeButton;
	private string levelName = "Level_1";
	private float minutes;
	private float seconds = 0f;
	private float miliseconds = 0f;
	private int timer = 0;
	private int tempTime = 0; 
	private bool playOnce;
	/// <summary>
	/// Static so the enemy scripts can stop acting; once it is true every result check in Update is
	/// skipped, so the first result reached wins.
	/// </summary>
	public static bool isGameOverScreenIsShowing = false;
	internal bool enemyStartFireLevel4=false;
	
	private int totalMapLevel;
	internal bool isEnemyQuantitySet;
	
	public static int screenshotNumber=1;
	public GameObject runningBulletsound;
	public static GameObject runingSound;
	public AudioClip buttonTapSound;
	
	/// <summary>
	/// Hits allowed before a win: Update completes the level once Hit_Body.enemyHitCount exceeds
	/// it, so 0 means the first hit wins and level 7's 2 needs a third hit.
	/// </summary>
	private int numberOfEnemyinLevel =1;

	void Awake()
	{

	}
	/// <summary>
	/// Use this game object for initialisiation
	/// </summary>
	
	void Start () 
	{				
		totalMapLevel = PlayerPrefs.GetInt ("TOTAL_MAP_LEVEL");

		pauseButtn.GetComponent<DialogButton> ().TouchDown_Click_Event += showPauseDialog;
		pauseResumeButton.GetComponent<DialogButton> ().TouchDown_Click_Event += resumeGame;
		pauseHomeButton.GetComponent<DialogButton> ().TouchDown_Click_Event += homeScreen;

		runingSound=runningBulletsound;
		initializeAllVariables ();
		
		// Destroy banner after some time
		
		Invoke ("DestroyBannerGP", 5);
		
	}
	
	void DestroyBannerGP()
	{
		GssAdSdk.MelrovikAds.destroyBanners();
	}
	
	
	/// <summary>
	/// Initializes all variables.
	/// </summary>


	private void initializeAllVariables()
	{

		// These statics outlive a scene load, so they are cleared before Update reads them;
		// otherwise a result from the last scene would end this one at once.
		Hit_Body.enemyHasEscpaed = 0;
		Hit_Body.innocentKilled = 0;
		Hit_Body.enemyHitCount = 0;
		Hit_Body.shouldRun = true;
		Hit_Body.didEnemyKilledInnocent = 0;
		isEnemyQuantitySet = false;
		AS_Bullet.isFiringStartInLevel4=false;
		isEnemyQuantitySet = false;
		Time.timeScale = 1.0F;
		currentLevel  = levelNo;
		
		// This overwrites the value taken from levelNo just above, so the level number in
		// LevelControlScript decides the rules.
		currentLevel = LevelControlScript.levelNumber;
		
		//Check for levelComp
		levelComp.SetActive (false);
		gameOver.SetActive (false);
		loadingDialog.SetActive (false);
		FPSInputController.levelComplete = true;
		FPSInputController.pauseBool = false;
		GameManeger.isGameOverScreenIsShowing=false;
		
		if(currentLevel==1)
		{
			numberOfEnemyinLevel =0;
		}
		else if(currentLevel==2)
		{
			numberOfEnemyinLevel = 0;
		}
		else if(currentLevel==3)
		{
			numberOfEnemyinLevel = 0;
		}
		else if(currentLevel==4)
		{
			numberOfEnemyinLevel = 0;
		}
		else if(currentLevel==5)
		{
			numberOfEnemyinLevel = 0;
		}
		else if(currentLevel==6)
		{
			numberOfEnemyinLevel = 0;
		}
		else if(currentLevel==7)
		{
			numberOfEnemyinLevel = 2;
		}

		if(currentLevel == 5)
		{
			Debug.Log("Time is "+timer);
			// Level 5 gets a 20-call countdown; GameTimer starts at once and repeats each second,
			// so the level fails about 20 seconds in unless an enemy is hit first.
			minutes = 0.2f;
			seconds = 20;
			tempTime = 20;
			timer=0;
			InvokeRepeating ("GameTimer", 0, 1);
		}
	}

	/// <summary>
	/// Game Maneger Funtion : Update is called once per frame.
	/// </summary>
	void Update ()
	{

		if(currentLevel==7)
		{
			if(AS_Bullet.isFiringStartInLevel4 && !enemyStartFireLevel4)
			{
				enemyStartFireLevel4=true;
				// The integer overload excludes the upper bound, so the limit is 11, 12 or 13
				// calls.
				int ran = UnityEngine.Random.Range(11,14);
				minutes = 0.1f;
				seconds = ran;
				tempTime = ran;
				timer=0;
				InvokeRepeating ("GameTimer", 0, 1);
			}
		}
			
		if(Hit_Body.enemyHitCount > numberOfEnemyinLevel && !GameManeger.isGameOverScreenIsShowing)
		{
			GameManeger.isGameOverScreenIsShowing=true;
			// The win dialog comes after a delay through Invoke: 5 seconds on level 5, 3.8 on
			// other levels below totalLevel and 4.7 on the last.
			if(currentLevel<totalLevel)
			{
				//And next scene will be loaded after sometime...
				stopAllSounds();
				if(LevelControlScript.levelNumber ==5){
					Invoke("boolCompleteLevel", 5f);
				}
				else{
					Invoke("boolCompleteLevel", 3.8f);
				}
			}
			else
			{
				//Last Level Completed.
				//Congratulation
				SpriteRenderer parentRenderer =  nLnextLevelBtn.transform.GetComponent<SpriteRenderer>();
				// The home sprite matches the homeScreen handler that LevelComplete attaches to
				// this button on the last level.
				parentRenderer.sprite = Resources.Load("UI/home-btn", typeof(Sprite)) as Sprite;
				
				stopAllSounds();
				Invoke("boolCompleteLevel", 4.7f);
			}
		}
		else if(Hit_Body.innocentKilled > 0 && !isGameOverScreenIsShowing)
		{
			
			
			stopAllSounds();
			
			// Checked only when no win fired this frame; each failure branch sets its own
			// description sprite before boolGameOver runs half a second later.
			SpriteRenderer parentRenderer =  gODialogDescription.transform.GetComponent<SpriteRenderer>();
			parentRenderer.sprite = Resources.Load("UI/mission_failed_innocent", typeof(Sprite)) as Sprite;
				
			GameManeger.isGameOverScreenIsShowing=true;
			
			Invoke("boolGameOver", 0.5F);
		}
		
		// Gated on the same flag as the other branches, so at most one failure takes effect per
		// frame, in the order innocent, escape, hostage.
		if(Hit_Body.enemyHasEscpaed > 0 && !isGameOverScreenIsShowing)
		{
			
			stopAllSounds();
		
			SpriteRenderer parentRenderer =  gODialogDescription.transform.GetComponent<SpriteRenderer>();
			parentRenderer.sprite = Resources.Load("UI/mission_failed", typeof(Sprite)) as Sprite;
			
			GameManeger.isGameOverScreenIsShowing=true;
			
			Invoke("boolGameOver", 0.5F);	
			
		}
		
		
		if(Hit_Body.didEnemyKilledInnocent > 0 && !isGameOverScreenIsShowing)
		{//mission failed hostage to be shot.

			stopAllSounds();
		
			SpriteRenderer parentRenderer =  gODialogDescription.transform.GetComponent<SpriteRenderer>();
			parentRenderer.sprite = Resources.Load("UI/mission_failed_hostage", typeof(Sprite)) as Sprite;
			
			GameManeger.isGameOverScreenIsShowing=true;
			
			Invoke("boolGameOver", 0.5F);		
			
		}
		if(isGameOverScreenIsShowing){
			
			pauseButtn.SetActive(false);
			
			
		}
		
	}

	/// <summary>
	/// Called once per second by InvokeRepeating, which does not advance while Time.timeScale is 0.
	/// </summary>
	private void GameTimer()
	{
		Debug.Log("Times is "+timer);
		// On level 5 a hit enemy freezes the countdown, so the delayed win cannot be overtaken by
		// a timeout.
		if(LevelControlScript.levelNumber ==5){
			if(Hit_Body.enemyHitCount > 0){
				return;
			}
		}
		if (!FPSInputController.pauseBool) {
			timer++;
			// Each unpaused call adds one, so with tempTime 12 the twelfth call fails the level,
			// showing the hostage message on level 5 or the killed message on level 7.
			if (timer >= tempTime && ! GameManeger.isGameOverScreenIsShowing) {

				GameManeger.isGameOverScreenIsShowing = true;
				stopAllSounds ();

				if (LevelControlScript.levelNumber == 5) {
					SpriteRenderer parentRenderer = gODialogDescription.transform.GetComponent<SpriteRenderer> ();
					parentRenderer.sprite = Resources.Load ("UI/mission_failed_hostage", typeof(Sprite)) as Sprite;
				} else if (LevelControlScript.levelNumber == 7) {
					SpriteRenderer parentRenderer = gODialogDescription.transform.GetComponent<SpriteRenderer> ();
					parentRenderer.sprite = Resources.Load ("UI/mission_failed_killed", typeof(Sprite)) as Sprite;
				}
				

				Invoke ("boolGameOver", 1.5F);
			} else if (miliseconds <= 0) {
				if (seconds % 60 == 0 && seconds >= 60) {
					seconds = 60;		
					seconds--;
					minutes--;
				} else if (seconds == 0) {
					seconds--;
					seconds = 60;
				} else if (seconds == 0) {
					minutes--;
					seconds = 60;
				} else if (seconds <= 59) {
					seconds--;
				} else if (seconds >= 0) {
					seconds--;
				}
				miliseconds = 100;
			}
			miliseconds -= Time.deltaTime * 100;
		}
	}
	
	/// <summary>
	/// Shows the failure dialog, wires its buttons and sets Time.timeScale to 0, freezing
	/// scaled-time motion and pending Invoke calls until a reload or homeScreen sets it back to 1.
	/// </summary>
	public void boolGameOver()
	{
		audio.PlayOneShot(levelFailSound);
		//Reset the Variables
		Hit_Body.enemyHasEscpaed = 0;
		Hit_Body.innocentKilled = 0;
		Hit_Body.enemyHitCount = 0;
		gameOver.SetActive (true);
		isGameOverScreenIsShowing = true;
		pauseButtn.SetActive(false);
		GameOver ();
		
		FPSInputController.levelComplete = false;
	
		GameObject.Find("UnityAds").SendMessage("ShowUnityVideo");
		
		if(gunCam != null)
			Destroy(gunCam);
		Time.timeScale = 0.0F;
		if(playOnce)
		{
			audio.PlayOneShot(deadSound);
			playOnce = false;
		}
	}
	/// <summary>
	/// Win counterpart of boolGameOver: the same counter reset and freeze, but it shows levelComp
	/// and wires the next and retry buttons.
	/// </summary>
	public void boolCompleteLevel()
	{
		audio.PlayOneShot(levelCompSound);
		isGameOverScreenIsShowing = true;
		Hit_Body.enemyHasEscpaed = 0;
		Hit_Body.innocentKilled = 0;
		Hit_Body.enemyHitCount = 0;
		pauseButtn.SetActive(false);
		levelComp.SetActive (true);		
		LevelComplete ();
		
		FPSInputController.levelComplete = false;
		
		if(gunCam != null)
			Destroy(gunCam);
		Time.timeScale = 0.0F;
	}
	// Check for level complete buttons
	private void LevelComplete()
	{//Show Unity Video ADS
		
		GameObject.Find("UnityAds").SendMessage("ShowUnityVideo");
		if(currentLevel == totalLevel)
		{
			nLnextLevelBtn.GetComponent<DialogButton> ().TouchDown_Click_Event += homeScreen;
		}
		else
		{
			nLnextLevelBtn.GetComponent<DialogButton> ().TouchDown_Click_Event += NextLevel;
		}
		nLRetryBtn.GetComponent<DialogButton> ().TouchDown_Click_Event += RetryGame;
	}
	// If failed in game
	public void GameOver()
	{
		gORetryBtn.GetComponent<DialogButton> ().TouchDown_Click_Event += RetryGame;
		gOHomeBtn.GetComponent<DialogButton> ().TouchDown_Click_Event += homeScreen;
	}
	// Next level btn clicked
	private void NextLevel (GameObject sender)
	{
		audio.PlayOneShot(buttonTapSound);

		callNextLevelAfterSomeTime();
	}
	public void callNextLevelAfterSomeTime()
	{
		// Loading Scene Here
		loadingDialog.SetActive (true);
		
		// Advances only while below the stored map total; finishing level 3 of 7 sets levelNumber
		// to 4 and raises USER_TOTAL_LEVEL to 4 if it was lower, so saved progress never drops.
		if (LevelControlScript.levelNumber < totalMapLevel) {
			DeleteAll ();
			LevelControlScript.levelNumber = currentLevel + 1;
			if (PlayerPrefs.GetInt ("USER_TOTAL_LEVEL") < LevelControlScript.levelNumber)
				PlayerPrefs.SetInt ("USER_TOTAL_LEVEL", LevelControlScript.levelNumber);
		} else {
			DeleteAll ();
		}
		Application.LoadLevel ("MapSelection");
	}
	public void RetryGame (GameObject sender)
	{
		audio.PlayOneShot(buttonTapSound);
		loadingDialog.SetActive (true);
		DeleteAll ();
		pauseDialog.SetActive (false);
		pauseHomeButton.SetActive(false);
		pauseResumeButton.SetActive(false);
		Application.LoadLevel (Application.loadedLevel);
		
		FPSInputController.levelComplete = true;
	}

	// Clear all the gameobjects which are tagged as "doDestroy"
	// Did this because it was difficult to tag single level from all the levels which are somewhat similar
	public void DeleteAll ()
	{
		// Runs before each scene change here; every object tagged doDestroy is removed, and each
		// match also sets AS_ActionCamera.initialFixedTimeStep to 1.
		foreach (GameObject go in FindObjectsOfType(typeof(GameObject))) {
			if(go != null && go.tag == "doDestroy"){
				AS_ActionCamera.initialFixedTimeStep =  1f;
				DestroyImmediate(go);
				Destroy(go);
			}
		}
	}

	private void showPauseDialog(GameObject sender){

		audio.PlayOneShot(buttonTapSound);
		FPSInputController.pauseBool = true;
		pauseHomeButton.SetActive (true);
		pauseResumeButton.SetActive (true);
		pauseDialog.SetActive (true);
		// Time is frozen and the static pauseBool is set, which the enemy scripts and GameTimer
		// check before acting.
		Time.timeScale = 0;

			AlternateAdCall.CallInterstitialAd("Pause");
	}

	public void resumeGame(GameObject sender){
		audio.PlayOneShot(buttonTapSound);
		FPSInputController.pauseBool = false;
		pauseHomeButton.SetActive (false);
		pauseResumeButton.SetActive (false);
		pauseDialog.SetActive (false);
		Time.timeScale = 1;

	}

	public void homeScreen(GameObject sender){
	
		audio.PlayOneShot(buttonTapSound);
		// Loading Scene Here
		loadingDialog.SetActive (true);
		DeleteAll ();

		// Time.timeScale persists across scene loads, so it is reset here before the main menu
		// loads.
		Time.timeScale = 1;
		FPSInputController.pauseBool = false;
		pauseDialog.SetActive (false);
		pauseHomeButton.SetActive (false);
		pauseResumeButton.SetActive (false);
		Application.LoadLevel ("MainMenu");
	}

	public void pauseFPSInPutController()
	{
		FPSInputController.pauseBool = true;
	}

	public void disPauseFPSInPutController(){
		
		FPSInputController.pauseBool = false;
	}

	/// <summary>
	/// Relies on runingSound having been set by a GameManeger Start in the loaded scene.
	/// </summary>
	public static void playBGSoundOfBullet(bool isPlay)
	{
		runingSound.SetActive (isPlay);
	}
	
	private void stopAllSounds(){
	}


}
