/*
 * Runs the in-race HUD, built from a SWF-backed MovieClip on the overlay stage. It counts down a
 * timer, tracks car health and reads a completion percentage from a trigger component, and it ends
 * the round as a win, a loss or a time-up. Start caches scene objects and builds the menu through
 * addGameMenu. After that, Update runs the end-of-round checks each frame, while FixedUpdate turns
 * button and arrow-key state into throttle and steering on the car controller. One isPause flag is
 * shared by nearly every handler and drives Time.timeScale, and each ending scores the round and
 * stores best results in PlayerPrefs.
 */
using UnityEngine;
using pumpkin.display;
using pumpkin.events;
using pumpkin.text;

public class GameUI : MonoBehaviour {
	/// <summary>
	/// Taken from the overlay camera in Start; every MovieClip field below hangs off a menu added
	/// to this stage.
	/// </summary>
	private Stage myStage;
	private MovieClip gameUI;
	private MovieClip pauseBtn;
	private MovieClip resumeBtn;
	private MovieClip restartBtn;
	private MovieClip quitBtn;
	private MovieClip moreBtn;
	private MovieClip muteBtn;
	private MovieClip muteImg;
	private MovieClip replayBtn;
	
	private MovieClip completeBar;
	private MovieClip complete_process;
	private TextField completeTxt;
	/// <summary>
	/// Counts frames in which the trigger reports exactly 100 percent while unpaused; the win fires
	/// when it equals 120.
	/// </summary>
	private int countComplete;
	
	/// <summary>
	/// Shared pause state: Update and FixedUpdate set timeScale to 0 while it is true, and the
	/// press handlers ignore input.
	/// </summary>
	private bool isPause;
	private bool isWin;
	private bool isLose;
	private TextField timerTxt;
	
	//WinTry
	private MovieClip continueBtn;
	private MovieClip winTxt;
	//End
	
	//LoseTry
	private MovieClip loseTxt;
	private MovieClip timeupTxt;
	//End

	public float Carhealth = 200;
	/// <summary>
	/// Seconds left; it is reduced by deltaTime only in Update's unpaused branch and clamped at 0
	/// on time-up.
	/// </summary>
	public float Timer = 120;

	public GameObject levelTrigger;
	private TriggerTest trigSc;
	
	//HealthStuffs
	private MovieClip healthImg;
	private MovieClip healthImg_bar;
	
	/// <summary>
	/// Frames counted after isLose is set; the lose screen appears when it reaches 180, and it
	/// keeps rising afterwards, so that screen fires once.
	/// </summary>
	private int countLose;
		
	private GameObject smoke;
	private GameObject flame;
	
	private MovieClip starRank;
	/// <summary>
	/// Starts at 1 and is raised only by DetermineStarRank on a win, so loss and time-up scores use
	/// 1.
	/// </summary>
	private int starcount=1;
	
	//MuteAudioStuff
	private AudioSource[] allAudioSources;
	
	//CarControl
	private MovieClip AcceleBtn;
	private MovieClip DeceleBtn;
	private GameObject Car;
	private CarUserControl CarControl;
	
	/// <summary>
	/// Mutually exclusive throttle flags, set by the on-screen buttons and arrow keys and read
	/// every physics step.
	/// </summary>
	private bool isAccele;
	private bool isDecele;
	
	private GameObject tailLight1;
	private GameObject tailLight2;
	//End
	
	//ScoreStuffs
	private MovieClip levelScoreTitle;
	private MovieClip totalScoreTitle;
	private TextField levelScoreTxt;
	private TextField totalScoreTxt;
	
	private int levelScore;
	private int levelDisplayScore;
	private int totalScore;
	
	private int starScore;
	private int healthScore;
	private int timeScore;
	//End
	
	//Tutorial
	private MovieClip tutoBtn;
	private MovieClip how2play;
	private MovieClip okBtn;
	//End
	
	void Awake(){
		// StopAllSounds and PlayAllSounds query again, so sources created after Awake are also
		// covered.
		allAudioSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
	}
	// Use this for initialization
	void Start () {
		
		
		
		
		// Without an overlay camera, nothing below runs and the HUD fields stay unset.
		if(MovieClipOverlayCameraBehaviour.instance == null){
			return;
		}
				
		myStage = MovieClipOverlayCameraBehaviour.instance.stage;
		Car = GameObject.Find("Car");
		CarControl = Car.GetComponent<CarUserControl>();
		
		smoke = GameObject.Find("Fluffy Smoke Large");
		flame = GameObject.Find("Small explosion");
		
		countComplete = 0;
		
		// Must run before any hideMC or unHideMC call, because it assigns the clips those helpers
		// receive.
		addGameMenu();
		// levelTrigger has to be assigned in the inspector; UpdateCompleteBar reads its
		// currentPercent every frame.
		trigSc = levelTrigger.GetComponent<TriggerTest>();
		
		tailLight1 = GameObject.Find("tailLight1");
		tailLight2 = GameObject.Find("tailLight2");
		
		// Tail lights start off and are lit only while the on-screen decelerate button is held.
		tailLight1.light.enabled = false;
		tailLight2.light.enabled = false;
		
		// Level 1 opens paused with the how-to-play panel shown; pressing its ok button resumes
		// play.
		if(WillNoDestroy.CurrentLevel == 1){
			isPause = true;
			hideMC(resumeBtn);
			hideMC(restartBtn);
			hideMC(quitBtn);
			hideMC(moreBtn);
			unhideTuto();
			StopAllSounds();
			hideAllControlBtn();
		}
	}
	
	/// <summary>
	/// Queries the sources again on each call, then stops every one found.
	/// </summary>
	private void StopAllSounds(){
		allAudioSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
		foreach (AudioSource item in allAudioSources)
		{
    		item.Stop();
		}
	}
	/// <summary>
	/// While muted this returns early, so sources stopped by StopAllSounds stay stopped until a
	/// later call after unmuting.
	/// </summary>
	private void PlayAllSounds(){
		
		if(WillNoDestroy.isMute == 1){
			return;
		}
		allAudioSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
		foreach (AudioSource item in allAudioSources)
		{
    		item.Play();
		}
	}
	
	/// <summary>
	/// Health above 190 passes both checks: 195 gives 1+1+1 = 3 stars, 150 gives 2, and 80 leaves
	/// 1.
	/// </summary>
	private void DetermineStarRank(){
		if(Carhealth>190){
			starcount += 1;
		}
		if(Carhealth>100){
			starcount += 1;
		}
		
		if(starcount>4){
			starcount = 4;
		}
		
		// The stored rank for the current level is only ever raised, in both the static field and
		// PlayerPrefs key "lvRank<n>"; levels outside 1 to 20 store nothing.
		switch(WillNoDestroy.CurrentLevel){
			case 1:
				if(starcount>WillNoDestroy.lvRank1){
					WillNoDestroy.lvRank1 = starcount;
					PlayerPrefs.SetInt("lvRank1",starcount);
				}
				break;
			case 2:
				if(starcount>WillNoDestroy.lvRank2){
					WillNoDestroy.lvRank2 = starcount;
					PlayerPrefs.SetInt("lvRank2",starcount);
				}
				break;
			case 3:
				if(starcount>WillNoDestroy.lvRank3){
					WillNoDestroy.lvRank3 = starcount;
					PlayerPrefs.SetInt("lvRank3",starcount);
				}
				break;
			case 4:
				if(starcount>WillNoDestroy.lvRank4){
					WillNoDestroy.lvRank4 = starcount;
					PlayerPrefs.SetInt("lvRank4",starcount);
				}
				break;
			case 5:
				if(starcount>WillNoDestroy.lvRank5){
					WillNoDestroy.lvRank5 = starcount;
					PlayerPrefs.SetInt("lvRank5",starcount);
				}
				break;
			case 6:
				if(starcount>WillNoDestroy.lvRank6){
					WillNoDestroy.lvRank6 = starcount;
					PlayerPrefs.SetInt("lvRank6",starcount);
				}
				break;
			case 7:
				if(starcount>WillNoDestroy.lvRank7){
					WillNoDestroy.lvRank7 = starcount;
					PlayerPrefs.SetInt("lvRank7",starcount);
				}
				break;
			case 8:
				if(starcount>WillNoDestroy.lvRank8){
					WillNoDestroy.lvRank8 = starcount;
					PlayerPrefs.SetInt("lvRank8",starcount);
				}
				break;
			case 9:
				if(starcount>WillNoDestroy.lvRank9){
					WillNoDestroy.lvRank9 = starcount;
					PlayerPrefs.SetInt("lvRank9",starcount);
				}
				break;
			
			case 10:
				if(starcount>WillNoDestroy.lvRank10){
					WillNoDestroy.lvRank10 = starcount;
					PlayerPrefs.SetInt("lvRank10",starcount);
				}
				break;
			case 11:
				if(starcount>WillNoDestroy.lvRank11){
					WillNoDestroy.lvRank11 = starcount;
					PlayerPrefs.SetInt("lvRank11",starcount);
				}
				break;
			case 12:
				if(starcount>WillNoDestroy.lvRank12){
					WillNoDestroy.lvRank12 = starcount;
					PlayerPrefs.SetInt("lvRank12",starcount);
				}
				break;
			case 13:
				if(starcount>WillNoDestroy.lvRank13){
					WillNoDestroy.lvRank13 = starcount;
					PlayerPrefs.SetInt("lvRank13",starcount);
				}
				break;
				
			case 14:
				if(starcount>WillNoDestroy.lvRank14){
					WillNoDestroy.lvRank14 = starcount;
					PlayerPrefs.SetInt("lvRank14",starcount);
				}
				break;
			case 15:
				if(starcount>WillNoDestroy.lvRank15){
					WillNoDestroy.lvRank15 = starcount;
					PlayerPrefs.SetInt("lvRank15",starcount);
				}
				break;
			case 16:
				if(starcount>WillNoDestroy.lvRank16){
					WillNoDestroy.lvRank16 = starcount;
					PlayerPrefs.SetInt("lvRank16",starcount);
				}
				break;
			case 17:
				if(starcount>WillNoDestroy.lvRank17){
					WillNoDestroy.lvRank17 = starcount;
					PlayerPrefs.SetInt("lvRank17",starcount);
				}
				break;
			case 18:
				if(starcount>WillNoDestroy.lvRank18){
					WillNoDestroy.lvRank18 = starcount;
					PlayerPrefs.SetInt("lvRank18",starcount);
				}
				break;
			case 19:
				if(starcount>WillNoDestroy.lvRank19){
					WillNoDestroy.lvRank19 = starcount;
					PlayerPrefs.SetInt("lvRank19",starcount);
				}
				break;
			
			case 20:
				if(starcount>WillNoDestroy.lvRank20){
					WillNoDestroy.lvRank20 = starcount;
					PlayerPrefs.SetInt("lvRank20",starcount);
				}
				break;
			
			default:
				break;
		
		}
		
		// Frame number equals the star count, so the clip's frames 1 to 4 map to the ranks.
		unHideMC(starRank);
		starRank.gotoAndStop(starcount);
	}
	
	// Update is called once per frame
	void Update () {
		// Runs before the win and lose early returns, so the back button is checked on every
		// frame.
		Update_BackButton();//handle backbutton on Android
		
		UpdateCompleteBar();
		
		
		
		if(isWin){
			return;
		}
		
		// Once the health check below sets isLose, this branch returns early each frame, skipping
		// the timer and the timeScale update, until the 180-frame delay has passed.
		if(isLose){
			countLose++;
			if(countLose == 180){
				isPause = true;
				unHideMC(loseTxt);
				unHideMC(restartBtn);
				unHideMC(quitBtn);
				unHideMC(moreBtn);
				
				StopAllSounds();
				hideTuto();
				hideMC(tutoBtn);
				hideAllControlBtn();
				hideMC(pauseBtn);
				
				showScoreSystem();
				// Mode 1 scores a loss: stars at 50 each plus the remaining time.
				calculateScore(1);
			}
			return;
		}
		
		// Uses equality, and isWin makes later frames return early, so the win runs once.
		if(countComplete == 120){
			isPause = true;
			timerTxt.visible = false;
			isWin = true;
			
			unHideMC(winTxt);
			unHideMC(quitBtn);
			unHideMC(moreBtn);
			unHideMC(continueBtn);
			showScoreSystem();
			timerTxt.visible = false;
			DetermineStarRank();
			calculateScore(0);
			hideAllControlBtn();
			hideMC(pauseBtn);
			hideMC(tutoBtn);
			hideTuto();
			
			// Unlocks the next level only when the highest unlocked level is won; the unlock count
			// is capped at 20 and persisted.
			if(WillNoDestroy.CurrentLevel == WillNoDestroy.TotalLevel){
				WillNoDestroy.TotalLevel++;
			}
			if(WillNoDestroy.TotalLevel >= 20){
				WillNoDestroy.TotalLevel = 20;
			}
			PlayerPrefs.SetInt("TotalLevel",WillNoDestroy.TotalLevel);
			
			StopAllSounds();
		}
		
		// With timeScale 0, deltaTime is 0 as well, and the timer stays frozen.
		if(isPause){
			Time.timeScale = 0;
		}else{
			Time.timeScale = 1;
			Timer -= Time.deltaTime;
			timerTxt.text = Timer.ToString();
			
			// Time-up scores with mode 2 and returns before the health check, so the same frame
			// cannot also start a loss.
			if(Timer < 0){
				Timer = 0;
				timerTxt.text = Timer.ToString();
				isPause = true;
				timerTxt.visible = false;
				Debug.Log("GameOver");
				AdmobAdManager.admobinstance.LoadInterstitialAds();
				unHideMC(timeupTxt);
				unHideMC(restartBtn);
				unHideMC(quitBtn);
				unHideMC(moreBtn);
				
				showScoreSystem();
				calculateScore(2);
				
				StopAllSounds();
				hideTuto();
				hideMC(tutoBtn);
				hideAllControlBtn();
				hideMC(pauseBtn);
				return;
			}
			
			// Health from 0 up to 100 (both exclusive) enlarges the smoke; 0 or below clamps to 0,
			// starts the loss countdown and enlarges the smoke and flame further.
			if(Carhealth < 100 && Carhealth > 0){
				ParticleEmitter ps = smoke.GetComponent<ParticleEmitter>();
				ps.minSize = 2;
				ps.maxSize = 4;
			}else if(Carhealth <= 0){
				Carhealth = 0;
				isLose = true;
												
				ParticleEmitter ps1 = smoke.GetComponent<ParticleEmitter>();
				ps1.minSize = 8;
				ps1.maxSize = 12;
				
				ParticleEmitter ps2 = flame.GetComponent<ParticleEmitter>();
				ps2.minSize = 0.8f;
				ps2.maxSize = 1.2f;
			}
			
			healthImg_bar.scaleX = Carhealth/200;
		}
	}
	/// <summary>
	/// GetKey reports the held state, so the key is true on repeated frames, but the isPause check
	/// means only the first frame opens the pause menu.
	/// </summary>
	private void Update_BackButton(){
		if(UnityEngine.Application.platform == RuntimePlatform.Android){
			if(Input.GetKey (KeyCode.Escape)){
				if(isPause){
					
				}else{
					isPause = true;
					unHideMC(resumeBtn);
					unHideMC(restartBtn);
					unHideMC(quitBtn);
					unHideMC(moreBtn);
					
					hideTuto();
					StopAllSounds();
					hideAllControlBtn();
				}
				return;
			}
		}
	}
	/// <summary>
	/// The bar shows only while unpaused with a percentage above 0; its scale and text update
	/// regardless, for example 45 becomes scaleX 0.45.
	/// </summary>
	private void UpdateCompleteBar(){
		if(isPause){
			completeBar.visible = false;
		}else if(trigSc.currentPercent > 0){
			completeBar.visible = true;
			
			if(trigSc.currentPercent == 100){
				countComplete++;
			}
		}else{
			completeBar.visible = false;
		}
		
		complete_process.scaleX = trigSc.currentPercent/100f;
		completeTxt.text = trigSc.currentPercent.ToString();
	}
	
	/// <summary>
	/// Sending the app to the background opens the pause menu; returning does not unpause, so the
	/// player must press resume.
	/// </summary>
	void OnApplicationPause(bool pauseStatus ) {
		if(pauseStatus){
			isPause = true;
			unHideMC(resumeBtn);
			unHideMC(restartBtn);
			unHideMC(quitBtn);
			unHideMC(moreBtn);
			
			hideAllControlBtn();
			hideTuto();
			StopAllSounds();
		}
	}

	/// <summary>
	/// Each physics step moves v by 0.3 toward its cap: accelerating goes 0, 0.3, 0.6, 0.7, and
	/// decelerating runs down to -1.0; with neither flag set, v drops straight to 0.
	/// </summary>
	void FixedUpdate () {
		if(isPause){
			Time.timeScale = 0;
		}else{
			Time.timeScale = 1;
			if(isAccele){
				CarControl.v += 0.3f;
				if(CarControl.v > 0.7f){
					CarControl.v = 0.7f;
				}
			}
			
			if(isDecele){
				CarControl.v -= 0.3f;
				if(CarControl.v < -1.0f){
					CarControl.v = -1.0f;
				}
			}
			
			if(!isAccele && !isDecele){
				CarControl.v = 0;
			}
			
			// Steering inverts the wheel angle divided by 50, so an angle of 25 gives -0.5; each
			// arrow key adds or subtracts 0.5 before the clamp to the range -1 to 1.
			wheelUI wheel_sc = gameObject.GetComponent("wheelUI") as wheelUI;
			var h = (-1.0f)*( wheel_sc.GetAngle()/50.0f);
			if(Input.GetKey(KeyCode.RightArrow)){
				h += 0.5f;
			}
			
			if(Input.GetKey(KeyCode.LeftArrow)){
				h -= 0.5f;
			}
			
			// Arrow keys mirror the on-screen throttle buttons, but pressing down does not light
			// the tail lights.
			if(Input.GetKeyDown(KeyCode.UpArrow)){
				if(isPause){
					return;
				}
				isAccele = true;
				isDecele = false;
			}else if(Input.GetKeyUp(KeyCode.UpArrow)){
				isAccele = false;
			}
			
			if(Input.GetKeyDown(KeyCode.DownArrow)){
				if(isPause){
					return;
				}
				isDecele = true;
				isAccele = false;
			}else if(Input.GetKeyUp(KeyCode.DownArrow)){
				isDecele = false;
				tailLight1.light.enabled = false;
				tailLight2.light.enabled = false;
			}
			
			if(h > 1){
				h = 1;
			}else if(h < -1){
				h = -1;
			}
			
			CarControl.h = h;
		}
	}
	
	/// <summary>
	/// One button toggles between pausing and resuming; pausing also asks the ad manager to load an
	/// interstitial.
	/// </summary>
	private void onClickPause(CEvent e){
		if(isPause){
			isPause = false;
			hideMC(resumeBtn);
			hideMC(restartBtn);
			hideMC(quitBtn);
			hideMC(moreBtn);
			hideTuto();
			PlayAllSounds();
			unhideAllControlBtn();
		}else{
			isPause = true;
			unHideMC(resumeBtn);
			unHideMC(restartBtn);
			unHideMC(quitBtn);
			unHideMC(moreBtn);
			hideTuto();
			
			AdmobAdManager.admobinstance.LoadInterstitialAds();
			StopAllSounds();
			hideAllControlBtn();
		}
	}
	//WinUI
	private void  onClickContinueBtn(CEvent e){
		isPause = false;
		Time.timeScale = 1;
		
		PlayAllSounds();
		
		Application.LoadLevel("MenuScene");
		AdmobAdManager.admobinstance.LoadInterstitialAds();
	}
	
	/// <summary>
	/// Hover feedback scales the target to 1.2; onExitPlayBtn restores it on leave and on mouse up.
	/// </summary>
	private void  onEnterPlayBtn(CEvent e){
		MovieClip btn = e.currentTarget as MovieClip;
		btn.scaleX = 1.2f;
		btn.scaleY = 1.2f;
	}
	
	private void  onExitPlayBtn(CEvent e){
		MovieClip btn = e.currentTarget as MovieClip;
		btn.scaleX = 1;
		btn.scaleY = 1;
	}

	//PauseUI
	private void onClickResume(CEvent e){
		isPause = false;
		hideMC(resumeBtn);
		hideMC(restartBtn);
		hideMC(quitBtn);
		hideMC(moreBtn);
		PlayAllSounds();
		unhideAllControlBtn();
	}
	/// <summary>
	/// Resets timeScale before leaving, for the same reason as the continue button.
	/// </summary>
	private void onClickQuit(CEvent e){
		isPause = false;
		Time.timeScale = 1;
		
		PlayAllSounds();
		Application.LoadLevel("MenuScene");
	}
	
	/// <summary>
	/// Builds the scene name from the level number, so level 3 loads "level3".
	/// </summary>
	private void onClickRestart(CEvent e){
		isPause = false;
		Time.timeScale = 1;
		string levelName = "level" + WillNoDestroy.CurrentLevel.ToString();
		
		PlayAllSounds();
		Application.LoadLevel(levelName);
		AdmobAdManager.admobinstance.LoadInterstitialAds();
	}
	private void onClickMoreGame(CEvent e){
		
	}
	/// <summary>
	/// Muting sets the listener volume to zero and shows frame 2 of the icon; unmuting shows frame
	/// 1, matching the startup state chosen in addGameMenu.
	/// </summary>
	private void onClickMuteBtn(CEvent e){
		if(WillNoDestroy.isMute == 0){
			WillNoDestroy.isMute = 1;
			muteAllSound();
			muteImg.gotoAndStop(2);
		}else{
			WillNoDestroy.isMute = 0;
			unMuteAllSound();
			muteImg.gotoAndStop(1);
		}
	}
	
	/// <summary>
	/// Reloads the current level scene the same way as restart, but without restarting sounds or
	/// requesting an ad.
	/// </summary>
	private void onClickReplayBtn(CEvent e){
		isPause = false;
		Time.timeScale = 1;
		string levelName = "level" + WillNoDestroy.CurrentLevel.ToString();
		

		Application.LoadLevel(levelName);
	}
	
	/// <summary>
	/// Opens the tutorial as a pause, with the pause menu buttons hidden and the controls disabled.
	/// </summary>
	private void onClickTutoBtn(CEvent e){
		isPause = true;
		hideMC(resumeBtn);
		hideMC(restartBtn);
		hideMC(quitBtn);
		hideMC(moreBtn);
		unhideTuto();
		StopAllSounds();
		
		hideAllControlBtn();
	}
	
	/// <summary>
	/// Closes the tutorial and resumes play, whether it was opened by the button or by the level 1
	/// start.
	/// </summary>
	private void onClickOkBtn(CEvent e){
		isPause = false;
		hideMC(resumeBtn);
		hideMC(restartBtn);
		hideMC(quitBtn);
		hideMC(moreBtn);
		hideTuto();
		PlayAllSounds();
		unhideAllControlBtn();
	}
	
	/// <summary>
	/// Every element is found by child name in the SWF symbol; a name that is absent gives null,
	/// and the first member access on it throws.
	/// </summary>
	private void addGameMenu(){
		gameUI  = new MovieClip("Images/GameMenu.swf:GameMenuImg");
		myStage.addChild(gameUI);
		gameUI.x = 0;
		gameUI.y = 0;
		
		//set pause button
		pauseBtn =  gameUI.getChildByName("pauseBtn") as MovieClip;
		muteBtn = gameUI.getChildByName("muteBtn") as MovieClip;
		muteImg = muteBtn.getChildByName("img") as MovieClip;
		if(WillNoDestroy.isMute == 0){
			muteImg.stop();
		}else{
			muteImg.gotoAndStop(2);
		}
		
		replayBtn = gameUI.getChildByName("replayBtn") as MovieClip;
		pauseBtn.addEventListener(MouseEvent.MOUSE_UP,onClickPause);
		muteBtn.addEventListener(MouseEvent.MOUSE_UP,onClickMuteBtn);
		replayBtn.addEventListener(MouseEvent.MOUSE_UP,onClickReplayBtn);
		
		//Pausing
		resumeBtn = gameUI.getChildByName("resumeBtn") as MovieClip;
		restartBtn = gameUI.getChildByName("restartBtn") as MovieClip;
		quitBtn = gameUI.getChildByName("quitBtn") as MovieClip;
		moreBtn = gameUI.getChildByName("moreBtn") as MovieClip;
		
		//WinTry
		continueBtn = gameUI.getChildByName("continueBtn") as MovieClip;
		
		hideMC(resumeBtn);
		hideMC(restartBtn);
		hideMC(quitBtn);
		hideMC(moreBtn);
		hideMC(continueBtn);
		
		setAddMouseHoverEvent(resumeBtn);
		setAddMouseHoverEvent(pauseBtn);
		setAddMouseHoverEvent(restartBtn);
		setAddMouseHoverEvent(quitBtn);
		setAddMouseHoverEvent(moreBtn);
		setAddMouseHoverEvent(continueBtn);
		setAddMouseHoverEvent(muteBtn);
		setAddMouseHoverEvent(replayBtn);
		
		resumeBtn.addEventListener(MouseEvent.MOUSE_UP,onClickResume);
		restartBtn.addEventListener(MouseEvent.MOUSE_UP,onClickRestart);
		quitBtn.addEventListener(MouseEvent.MOUSE_UP,onClickQuit);
		
		continueBtn.addEventListener(MouseEvent.MOUSE_UP,onClickContinueBtn);
		
		moreBtn.addEventListener(MouseEvent.MOUSE_UP,onClickMoreGame);
		//End
		
		timerTxt = gameUI.getChildByName("timer") as TextField;
		// The timer sits 40 px left of the screen centre, and the completion bar is placed 40 px
		// below the timer's bottom edge.
		timerTxt.x = (Screen.width/2) - 40;
		
		completeBar = gameUI.getChildByName("completeBar") as MovieClip;
		completeBar.x = timerTxt.x;
		completeBar.y = timerTxt.y + timerTxt.height + 40;
		complete_process = completeBar.getChildByName("bar") as MovieClip;
		completeTxt = completeBar.getChildByName("percentTxt") as TextField;
		
		//WinTry
		winTxt = gameUI.getChildByName("winTxt") as MovieClip;
		loseTxt = gameUI.getChildByName("loseTxt") as MovieClip;
		timeupTxt = gameUI.getChildByName("timeupTxt") as MovieClip;
		hideMC(winTxt);
		hideMC(loseTxt);
		hideMC(timeupTxt);
		//End
		
		healthImg = gameUI.getChildByName("health") as MovieClip;
		healthImg_bar = healthImg.getChildByName("bar") as MovieClip;
		
		// Keeps a 30 px gap between the health gauge and the right screen edge.
		healthImg.x = Screen.width - healthImg.width - 30;
		
		starRank = gameUI.getChildByName("starRank") as MovieClip;
		hideMC(starRank);
		
		AcceleBtn = gameUI.getChildByName("AcceleBtn") as MovieClip;
		DeceleBtn = gameUI.getChildByName("DeceleBtn") as MovieClip;
		
		// Accelerate sits 10 px from the right edge, and decelerate sits 40 px to its left; both
		// rows use the accelerate button's height for y.
		AcceleBtn.x = Screen.width - AcceleBtn.width - 10;
		DeceleBtn.x = Screen.width - AcceleBtn.width - 40 - DeceleBtn.width;
		
		AcceleBtn.y = Screen.height - AcceleBtn.height*0.7f;
		DeceleBtn.y = Screen.height - AcceleBtn.height*0.7f;
		
		AcceleBtn.addEventListener(MouseEvent.MOUSE_DOWN,onPressAcceleBtn);
		DeceleBtn.addEventListener(MouseEvent.MOUSE_DOWN,onPressDeceleBtn);
		AcceleBtn.addEventListener(MouseEvent.MOUSE_UP,onReleaseAcceleBtn);
		DeceleBtn.addEventListener(MouseEvent.MOUSE_UP,onReleaseDeceleBtn);
		// Leaving a button also counts as release, so dragging off it stops the throttle.
		AcceleBtn.addEventListener(MouseEvent.MOUSE_LEAVE,onReleaseAcceleBtn);
		DeceleBtn.addEventListener(MouseEvent.MOUSE_LEAVE,onReleaseDeceleBtn);
		
		//ScoreSystemStuffs
		levelScoreTitle = gameUI.getChildByName("levelScoreTitle") as MovieClip;
		totalScoreTitle = gameUI.getChildByName("totalScoreTitle") as MovieClip;
		levelScoreTxt = gameUI.getChildByName("levelScoreTxt") as TextField;
		totalScoreTxt = gameUI.getChildByName("totalScoreTxt") as TextField;
		
		// Score fields stay hidden until a round ends and showScoreSystem runs.
		hideScoreSystem();
		
		//Tutorial
		tutoBtn = gameUI.getChildByName("tutoBtn") as MovieClip;
		how2play = gameUI.getChildByName("how2play") as MovieClip;
		okBtn = how2play.getChildByName("okBtn") as MovieClip;
		
		setAddMouseHoverEvent(tutoBtn);
		setAddMouseHoverEvent(okBtn);
		
		tutoBtn.addEventListener(MouseEvent.MOUSE_UP,onClickTutoBtn);
		okBtn.addEventListener(MouseEvent.MOUSE_UP,onClickOkBtn);
		hideTuto();
		
		// Positions depend on element widths, so this runs after every lookup above.
		setMenuPositionScale();
	}
	private void setMenuPositionScale(){
		starRank.x = Screen.width/2;
		
		resumeBtn.x = Screen.width/2;
		continueBtn.x = Screen.width/2;
		restartBtn.x = Screen.width/2;
		quitBtn.x = Screen.width/2;
		moreBtn.x = Screen.width/2;
		
		timeupTxt.x = Screen.width/2;
		loseTxt.x = Screen.width/2;
		winTxt.x = Screen.width/2;
		
		// Top-left buttons form a row, each placed 50 px plus half its own width to the right of
		// the previous one.
		pauseBtn.x = 50;
		muteBtn.x = pauseBtn.x + 50 + muteBtn.width/2;
		replayBtn.x = muteBtn.x + 50 + replayBtn.width/2;
		tutoBtn.x = replayBtn.x + 50 + tutoBtn.width/2;
		
		how2play.x = Screen.width/2;
	}
	
	/// <summary>
	/// Presses are ignored while paused; alpha 0.5 marks the held button until release restores 1.
	/// </summary>
	private void onPressAcceleBtn(CEvent e){
		if(isPause){
			return;
		}
		isAccele = true;
		isDecele = false;
		MovieClip btn = e.currentTarget as MovieClip;
		btn.alpha = 0.5f;
	}
	
	/// <summary>
	/// Lights the tail lights while braking; onReleaseDeceleBtn turns them off again.
	/// </summary>
	private void onPressDeceleBtn(CEvent e){
		if(isPause){
			return;
		}
		isDecele = true;
		isAccele = false;
		MovieClip btn = e.currentTarget as MovieClip;
		btn.alpha = 0.5f;
		
		tailLight1.light.enabled = true;
		tailLight2.light.enabled = true;
	}
	
	private void onReleaseAcceleBtn(CEvent e){
		isAccele = false;
		MovieClip btn = e.currentTarget as MovieClip;
		btn.alpha = 1;
		
	}
	
	private void onReleaseDeceleBtn(CEvent e){
		isDecele = false;
		MovieClip btn = e.currentTarget as MovieClip;
		btn.alpha = 1;
		tailLight1.light.enabled = false;
		tailLight2.light.enabled = false;
	}
	
	/// <summary>
	/// MOUSE_UP is wired to the exit handler too, so a clicked button returns to normal scale.
	/// </summary>
	private void setAddMouseHoverEvent(MovieClip mc){
		mc.addEventListener(MouseEvent.MOUSE_ENTER, onEnterPlayBtn);
		mc.addEventListener(MouseEvent.MOUSE_LEAVE,onExitPlayBtn);
		mc.addEventListener(MouseEvent.MOUSE_UP,onExitPlayBtn);
	}
	
	/// <summary>
	/// Disabling mouse input along with visibility stops hidden buttons from receiving clicks.
	/// </summary>
	private void hideMC(MovieClip tar){
		tar.visible = false;
		tar.mouseEnabled = false;
	}
	
	private void unHideMC(MovieClip tar){
		tar.visible = true;
		tar.mouseEnabled = true;
	}
	/// <summary>
	/// Besides hiding the throttle buttons, this passes 1 to the wheel's SetPause;
	/// unhideAllControlBtn passes 0.
	/// </summary>
	private void hideAllControlBtn(){
		
		hideMC(AcceleBtn);
		hideMC(DeceleBtn);
		
		wheelUI wheel_sc = gameObject.GetComponent("wheelUI") as wheelUI;
		wheel_sc.SetPause(1);
	}
	
	private void unhideAllControlBtn(){
		unHideMC(AcceleBtn);
		unHideMC(DeceleBtn);
		
		wheelUI wheel_sc = gameObject.GetComponent("wheelUI") as wheelUI;
		wheel_sc.SetPause(0);
	}
	//ScoreSystemStuffs
	private void showScoreSystem(){
		levelScoreTitle.visible = true;
		totalScoreTitle.visible = true;
		levelScoreTxt.visible = true;
		totalScoreTxt.visible = true;
		
		levelScoreTitle.x = Screen.width/2;
		totalScoreTitle.x = Screen.width/2;
		levelScoreTxt.x = Screen.width/2+30;
		totalScoreTxt.x = (Screen.width/2)+30;
	}
	
	
	private void hideScoreSystem(){
		levelScoreTitle.mouseEnabled = false;
		totalScoreTitle.mouseEnabled = false;
		levelScoreTxt.mouseEnabled = false;
		totalScoreTxt.mouseEnabled = false;
		
		levelScoreTitle.visible = false;
		totalScoreTitle.visible = false;
		levelScoreTxt.visible = false;
		totalScoreTxt.visible = false;
	}
	
	/// <summary>
	/// Mode 0 is a win, 1 a loss and 2 a time-up. For example, a win with 3 stars, health 195 and
	/// Timer 40.4 scores 300 + 1950 + 400 = 2650, and a time-up with health 120 scores 50 + 1200 =
	/// 1250.
	/// </summary>
	private void calculateScore(int con){
		switch(con){
			case 0:
				starScore = starcount * 100;
				healthScore = Mathf.RoundToInt(Carhealth) * 10;
				timeScore = Mathf.RoundToInt(Timer) * 10;
				
				levelScore = starScore + healthScore + timeScore;
				break;
			case 1:
				starScore = starcount * 50;
				timeScore = Mathf.RoundToInt(Timer) * 10;
				
				levelScore = timeScore + starScore;
				break;
			case 2:
				starScore = starcount * 50;
				healthScore = Mathf.RoundToInt(Carhealth) * 10;
				
				levelScore = starScore + healthScore;
				break;
			default:
				starScore = starcount * 100;
				healthScore = Mathf.RoundToInt(Carhealth) * 10;
				timeScore = Mathf.RoundToInt(Timer) * 10;
				levelScore = starScore + healthScore + timeScore;
				break;
		}
		
		levelScoreTxt.text = levelScore.ToString();
		
		saveLevelScore();
		calculateTotalScore();
		totalScoreTxt.text = totalScore.ToString();
	}
	/// <summary>
	/// Keeps only the best score per level; a missing key reads as 0, so the first positive score
	/// is stored.
	/// </summary>
	private void saveLevelScore(){
		string levelName = WillNoDestroy.CurrentLevel.ToString();
		string finalName = "lvScore" + levelName;
		if(levelScore > PlayerPrefs.GetInt(finalName)){
			PlayerPrefs.SetInt(finalName,levelScore);
		}
	}
	/// <summary>
	/// Sums the saved best scores for levels 1 to 20 again on each call; unplayed levels add 0.
	/// </summary>
	private void calculateTotalScore(){
		totalScore = 0;
		for(int i=1;i<=20;i++){
			string levelNumber = i.ToString();
			string finalName = "lvScore" + levelNumber;
			
			totalScore += PlayerPrefs.GetInt(finalName);
		}
	}
	
	//AudioStuffs
	private void muteAllSound(){
		AudioListener.volume = 0;
	}
	
	private void unMuteAllSound(){
		AudioListener.volume = 1;
	}
	//TutorialStuffs
	private void hideTuto(){
		okBtn.mouseEnabled = false;
		how2play.visible = false;
	}
	
	private void unhideTuto(){
		okBtn.mouseEnabled = true;
		how2play.visible = true;
	}
}
