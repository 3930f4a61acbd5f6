/*
 * Builds and drives the main menu: a title screen and a 20-button level selection screen, drawn
 * from one MovieClip loaded from an SWF asset onto the overlay camera's stage. Start builds the
 * menu through addMainMenu, which looks up the child clips by name, wires their mouse listeners
 * and reads saved progress into the static fields of WillNoDestroy. Update runs the title intro.
 * The click handlers switch between the two screens by toggling visibility and mouse input, change
 * the mute setting, or load the chosen level scene. The menu and the level scenes share state only
 * through WillNoDestroy's static fields.
 */
using UnityEngine;

using pumpkin.display ;
using pumpkin.events ;

public class MainMenuUI : MonoBehaviour {
	
	private Stage myStage ;
	
	private MovieClip mainMenu ;
	private MovieClip playBtn ;
	private MovieClip moreBtn ;
	private MovieClip quitBtn ;
	private MovieClip gameTitle ;
	private MovieClip backBtn ;
	private MovieClip MuteBtn ;
	private MovieClip MuteImg ;
	
	public GameObject GameData ;

	/// <summary>
	/// Frames counted while the title screen is showing; this drives the title slide-in and the
	/// moment the buttons appear.
	/// </summary>
	private int countWait ;
	/// <summary>
	/// Ensures the "CarIntro" animation and its skid sound start only once per menu load.
	/// </summary>
	private bool hasCarIntroed ;
	
	private GameObject ModelCar ;
	private Animation ModelCarAnim ;
	private PlaySkidSound ModelCarAudio ;
			
	void Start () {
		
		
			
		// Without the overlay camera there is no stage, so the menu is not built at all.
		if(MovieClipOverlayCameraBehaviour.instance == null){
			return;
		}
		
		myStage = MovieClipOverlayCameraBehaviour.instance.stage ;

		
		// The scene must contain an object named "ModelCar" that has both an Animation and a
		// PlaySkidSound component.
		ModelCar = GameObject.Find ("ModelCar") ;
		ModelCarAnim = ModelCar.GetComponent<Animation>() ;
		ModelCarAudio = ModelCar.GetComponent<PlaySkidSound>() ;
		
		addMainMenu() ;
		
		// Applies a mute carried over from an earlier scene, because AudioListener.volume is set
		// here and not restored on load.
		if(WillNoDestroy.isMute == 1){
			AudioListener.volume = 0f ;	
		}
	}
	
	
	void Update () {
		
		#region BackButton Update
		
		Update_BackButton() ;

		#endregion
		
	
		// While the level selection is up (back button visible), the title intro is paused.
		if(backBtn.visible){
			return ;	
		}
		countWait ++ ;
		// After 100 frames the title eases toward y = 400, moving a tenth of the remaining gap
		// each frame; for example y 0 becomes 40, then 76, then 108.4, and it approaches 400
		// without passing it.
		if(countWait > 100){
			if(gameTitle.y < 400){
				gameTitle.y += (400 - gameTitle.y)/10f ;	
			}
			
		}
		
		// Exact equality means the buttons are revealed once, 150 frames in; setButtonPosition hid
		// them at build time.
		if(countWait == 150){
			playBtn.visible = true ;
			moreBtn.visible = true ;
			quitBtn.visible = true ;
			
		}
		  
		if(!hasCarIntroed && gameTitle.visible){
			ModelCarAnim.Play("CarIntro");
			// PlaySkidSound plays its clip when its count reaches 1, so resetting it to 0 replays
			// the skid sound along with the animation.
			ModelCarAudio.count = 0 ;
			hasCarIntroed = true ;
		}
		
	}
	
	#region BackButton

	void Update_BackButton(){
		
		// On Android, Escape is the hardware back key, so pressing it from the menu closes the
		// app.
		if(Application.platform == RuntimePlatform.Android){
			
			if(Input.GetKey(KeyCode.Escape)){
				
				Application.Quit() ;
			return ;
			}
		}
		
	}
	
	#endregion
	
	#region Event Handler
	
	void onClickPlayBtn (CEvent e) {
		HideTitle();
		showLvSelection();
		// Must come after showLvSelection, because that makes every cover visible again; this call
		// then uncovers the unlocked levels.
		unHideLevelSelectionCover();
		AdmobAdManager.admobinstance.LoadInterstitialAds() ;
	}
	
	void onClickBackBtn(CEvent e){
		showTitle() ;
		HideLvSelection();
	}
	
	void onClickQuitBtn(CEvent e){
		
		// Quitting only happens on Android; on other platforms the button does nothing.
		if(Application.platform == RuntimePlatform.Android){
			Application.Quit();
		}
	}
	
	void onClickMoreBtn(CEvent e){
		
	}
	
	/// <summary>
	/// isMute toggles between 0 and 1; frame 2 of the icon shows the muted state and frame 1 the
	/// unmuted one.
	/// </summary>
	void onClickMuteBtn(CEvent e){
		if(WillNoDestroy.isMute == 0){
			WillNoDestroy.isMute = 1 ;
			AudioListener.volume = 0f ;	
			MuteImg.gotoAndStop(2) ;
		}else {
			WillNoDestroy.isMute = 0 ;
			AudioListener.volume = 1f ;	
			MuteImg.gotoAndStop(1) ;
		}
	}
	
	/// <summary>
	/// The clip's name picks the level: "lvN" stores N as CurrentLevel and loads the scene
	/// "LevelN", so "lv7" loads "Level7". Any other name does nothing.
	/// </summary>
	void onClickLvBtn(CEvent e){
		MovieClip mc = e.currentTarget as MovieClip ;
		switch(mc.name){
			case "lv1":
				WillNoDestroy.CurrentLevel = 1 ;
				Application.LoadLevel("Level1");
			break;
			case "lv2":
				WillNoDestroy.CurrentLevel = 2 ;
				Application.LoadLevel("Level2");
			break;
			case "lv3":
				WillNoDestroy.CurrentLevel = 3 ;
				Application.LoadLevel("Level3");
			break;
			case "lv4":
				WillNoDestroy.CurrentLevel = 4 ;
				Application.LoadLevel("Level4");
			break;
			case "lv5":
				WillNoDestroy.CurrentLevel = 5 ;
				Application.LoadLevel("Level5");
			break;
			case "lv6":
				WillNoDestroy.CurrentLevel = 6 ;
				Application.LoadLevel("Level6");
			break;
			case "lv7":
				WillNoDestroy.CurrentLevel = 7 ;
				Application.LoadLevel("Level7");
			break;
			case "lv8":
				WillNoDestroy.CurrentLevel = 8 ;
				Application.LoadLevel("Level8");
			break;
			case "lv9":
				WillNoDestroy.CurrentLevel = 9 ;
				Application.LoadLevel("Level9");
			break;
			case "lv10":
				WillNoDestroy.CurrentLevel = 10 ;
				Application.LoadLevel("Level10");
			break;
			case "lv11":
				WillNoDestroy.CurrentLevel = 11 ;
				Application.LoadLevel("Level11");
			break;
			case "lv12":
				WillNoDestroy.CurrentLevel = 12 ;
				Application.LoadLevel("Level12");
			break;
			case "lv13":
				WillNoDestroy.CurrentLevel = 13 ;
				Application.LoadLevel("Level13");
			break;
			case "lv14":
				WillNoDestroy.CurrentLevel = 14 ;
				Application.LoadLevel("Level14");
			break;
			case "lv15":
				WillNoDestroy.CurrentLevel = 15 ;
				Application.LoadLevel("Level15");
			break;
			case "lv16":
				WillNoDestroy.CurrentLevel = 16 ;
				Application.LoadLevel("Level16");
				break;
			case "lv17":
				WillNoDestroy.CurrentLevel = 17 ;
				Application.LoadLevel("Level17");
				break;
			case "lv18":
				WillNoDestroy.CurrentLevel = 18 ;
				Application.LoadLevel("Level18");
				break;
			case "lv19":
				WillNoDestroy.CurrentLevel = 19 ;
				Application.LoadLevel("Level19");
				break;
			case "lv20":
				WillNoDestroy.CurrentLevel = 20 ;
				Application.LoadLevel("Level20");
			break;
			default:
			break;
		}
	}
	
	/// <summary>
	/// Enlarges the hovered clip to 120%; onExitPlayBtn sets it back to 100%.
	/// </summary>
	void onEnterPlayBtn (CEvent e) {
		MovieClip mc = e.currentTarget as MovieClip ;
		mc.scaleX = 1.2f ;
		mc.scaleY = 1.2f ;
	}
	
	void onExitPlayBtn (CEvent e) {
		MovieClip mc = e.currentTarget as MovieClip ;
		mc.scaleX = 1f;
		mc.scaleY = 1f ;
	}
	
	#endregion
	
	/// <summary>
	/// Reads the saved progress; PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install
	/// has every rank at 0.
	/// </summary>
	void loadPlayerPrefs(){
		
		WillNoDestroy.TotalLevel = PlayerPrefs.GetInt("TotalLevel");
		// TotalLevel is the number of unlocked levels and is never below 1, so level 1 is always
		// open.
		if(WillNoDestroy.TotalLevel <= 1){
			WillNoDestroy.TotalLevel  = 1 ;	
		}
		
		// Each pass copies one saved "lvRankN" key into the matching static field for levels 1 to
		// 20.
		for(int i=1;i<21;i++){
			switch(i){
				case 1:
					WillNoDestroy.lvRank1 = PlayerPrefs.GetInt ("lvRank1") ;
				break;
				case 2:
					WillNoDestroy.lvRank2 = PlayerPrefs.GetInt ("lvRank2") ;
				break;
				case 3:
					WillNoDestroy.lvRank3 = PlayerPrefs.GetInt ("lvRank3") ;
				break;
				case 4:
					WillNoDestroy.lvRank4 = PlayerPrefs.GetInt ("lvRank4") ;
				break;
				case 5:
					WillNoDestroy.lvRank5 = PlayerPrefs.GetInt ("lvRank5") ;
				break;
				case 6:
					WillNoDestroy.lvRank6 = PlayerPrefs.GetInt ("lvRank6") ;
				break;
				case 7:
					WillNoDestroy.lvRank7 = PlayerPrefs.GetInt ("lvRank7") ;
				break;
				case 8:
					WillNoDestroy.lvRank8 = PlayerPrefs.GetInt ("lvRank8") ;
				break;
				case 9:
					WillNoDestroy.lvRank9 = PlayerPrefs.GetInt ("lvRank9") ;
				break;
				case 10:
					WillNoDestroy.lvRank10 = PlayerPrefs.GetInt ("lvRank10") ;
				break;
				case 11:
					WillNoDestroy.lvRank11 = PlayerPrefs.GetInt ("lvRank11") ;
				break;
				case 12:
					WillNoDestroy.lvRank12 = PlayerPrefs.GetInt ("lvRank12") ;
				break;
				case 13:
					WillNoDestroy.lvRank13 = PlayerPrefs.GetInt ("lvRank13") ;
				break;
				case 14:
					WillNoDestroy.lvRank14 = PlayerPrefs.GetInt ("lvRank14") ;
				break;
				case 15:
					WillNoDestroy.lvRank15 = PlayerPrefs.GetInt ("lvRank15") ;
				break;
				case 16:
					WillNoDestroy.lvRank16 = PlayerPrefs.GetInt ("lvRank16") ;
				break;
				case 17:
					WillNoDestroy.lvRank17 = PlayerPrefs.GetInt ("lvRank17") ;
				break;
				case 18:
					WillNoDestroy.lvRank18 = PlayerPrefs.GetInt ("lvRank18") ;
				break;
				case 19:
					WillNoDestroy.lvRank19 = PlayerPrefs.GetInt ("lvRank19") ;
				break;
				case 20:
					WillNoDestroy.lvRank20 = PlayerPrefs.GetInt ("lvRank20") ;
				break;
				default:
				break;
			}
			
		}	
	}
	
	/// <summary>
	/// Sets up the menu and picks the first screen; the child clips named here must exist in the
	/// SWF symbol or the lookups fail.
	/// </summary>
	void addMainMenu () {

		mainMenu = new MovieClip("Images/MenuAsset.swf:MainMenuImg") ;
		myStage.addChild( mainMenu ) ;
		
		mainMenu.mouseChildrenEnabled = true ;
		
		playBtn = mainMenu.getChildByName( "playBtn" ) as MovieClip;
		gameTitle = mainMenu.getChildByName( "gameTitle" ) as MovieClip;
		moreBtn = mainMenu.getChildByName("moreBtn") as MovieClip ;
		quitBtn = mainMenu.getChildByName("quitBtn") as MovieClip ;
		MuteBtn = mainMenu.getChildByName("muteBtn") as MovieClip ;
		MuteImg = MuteBtn.getChildByName("img") as MovieClip ;
		
		// Sets the mute icon to match the stored setting before the player sees it.
		if(WillNoDestroy.isMute == 0){
			MuteImg.gotoAndStop(1) ;
		}else {
			MuteImg.gotoAndStop(2) ;
		}
		
		playBtn.stop() ;
		gameTitle.stop() ;
		// The play button reacts on mouse up, but the level buttons react on mouse down (see
		// setAddLvBtnEvent).
		playBtn.addEventListener( MouseEvent.MOUSE_UP, onClickPlayBtn ) ;
		playBtn.addEventListener( MouseEvent.MOUSE_ENTER, onEnterPlayBtn ) ;
		playBtn.addEventListener( MouseEvent.MOUSE_LEAVE, onExitPlayBtn ) ;
		
		
		backBtn = mainMenu.getChildByName("backBtn") as MovieClip;
		backBtn.addEventListener(MouseEvent.MOUSE_UP, onClickBackBtn) ;

		moreBtn.addEventListener(MouseEvent.MOUSE_UP, onClickMoreBtn) ;
		quitBtn.addEventListener(MouseEvent.MOUSE_UP, onClickQuitBtn) ;
		MuteBtn.addEventListener(MouseEvent.MOUSE_UP, onClickMuteBtn) ;
			
		setAddMouseHoverEvent(MuteBtn);
		setAddMouseHoverEvent(backBtn);
		setAddMouseHoverEvent(moreBtn) ;
		setAddMouseHoverEvent(quitBtn) ;
		
		// Must run before the loop below, which uses the rank fields it fills.
		loadPlayerPrefs();
		
		for(int i=1;i<21;i++){
			string lvName = "lv"+i ;
			MovieClip mc = mainMenu.getChildByName(lvName) as MovieClip ;
			MovieClip lvrank = mc.getChildByName("rank") as MovieClip ;
			switch(i){
				case 1:
					// Rank frames are offset by one, so rank 0 shows frame 1 and rank 2 shows
					// frame 3.
					lvrank.gotoAndStop(WillNoDestroy.lvRank1+1) ;
					break;
				case 2:
					lvrank.gotoAndStop(WillNoDestroy.lvRank2+1) ;
					break;
				case 3:
					lvrank.gotoAndStop(WillNoDestroy.lvRank3+1) ;
					break;
				case 4:
					lvrank.gotoAndStop(WillNoDestroy.lvRank4+1) ;
					break;
				case 5:
					lvrank.gotoAndStop(WillNoDestroy.lvRank5+1) ;
					break;
				case 6:
					lvrank.gotoAndStop(WillNoDestroy.lvRank6+1) ;
					break;
				case 7:
					lvrank.gotoAndStop(WillNoDestroy.lvRank7+1) ;
					break;
				case 8:
					lvrank.gotoAndStop(WillNoDestroy.lvRank8+1) ;
					break;
				case 9:
					lvrank.gotoAndStop(WillNoDestroy.lvRank9+1) ;
					break;
				case 10:
					lvrank.gotoAndStop(WillNoDestroy.lvRank10+1) ;
					break;
				case 11:
					lvrank.gotoAndStop(WillNoDestroy.lvRank11+1) ;
					break;
				case 12:
					lvrank.gotoAndStop(WillNoDestroy.lvRank12+1) ;
					break;
				case 13:
					lvrank.gotoAndStop(WillNoDestroy.lvRank13+1) ;
					break;
				case 14:
					lvrank.gotoAndStop(WillNoDestroy.lvRank14+1) ;
					break;
				case 15:
					lvrank.gotoAndStop(WillNoDestroy.lvRank15+1) ;
					break;
				case 16:
					lvrank.gotoAndStop(WillNoDestroy.lvRank16+1) ;
					break;
				case 17:
					lvrank.gotoAndStop(WillNoDestroy.lvRank17+1) ;
					break;
				case 18:
					lvrank.gotoAndStop(WillNoDestroy.lvRank18+1) ;
					break;
				case 19:
					lvrank.gotoAndStop(WillNoDestroy.lvRank19+1) ;
					break;
				case 20:
					lvrank.gotoAndStop(WillNoDestroy.lvRank20+1) ;
					break;
				default:
				break;
			}
			
			setAddMouseHoverEvent(mc) ;
			setAddLvBtnEvent(mc) ;
		}

		// Hides the covers of unlocked levels; for example, with TotalLevel 3 covers 1–3 are
		// hidden and covers 4–20 stay in place.
		unHideLevelSelectionCover();
		
		// hasEnterGame is static, so only the first menu load shows the title; returning from a
		// level reopens the level selection directly.
		if(WillNoDestroy.hasEnterGame == 0){
			mainMenu.x = 0 ;
			mainMenu.y = 0 ;
			
			WillNoDestroy.hasEnterGame = 1 ;
			HideLvSelection();
			showTitle() ;
			Debug.Log ("hide level selection") ;
		}else {
			HideTitle();
			showLvSelection();
			// Repeated after showLvSelection, which made all covers visible again.
			unHideLevelSelectionCover();
		}
		// Runs on both paths, so play, more and quit stay hidden until Update reveals them at
		// frame 150.
		setButtonPosition();
		
	}
	
	/// <summary>
	/// Iterates up to TotalLevel, so it expects a cover clip named "coverlvN" for each unlocked
	/// level N.
	/// </summary>
	void unHideLevelSelectionCover(){
		for(int i=1;i<=WillNoDestroy.TotalLevel;i++){
			string lvName = "coverlv"+i ;
			MovieClip mc = mainMenu.getChildByName(lvName) as MovieClip ;
			mc.visible = false ;
			mc.mouseEnabled = false ;
		}
	}
	
	/// <summary>
	/// Hides the back button and every level button, cover and number label, and turns off their
	/// mouse input.
	/// </summary>
	void HideLvSelection () {
		backBtn.visible = false ;
		backBtn.mouseEnabled = false ;
		for(int i=1;i<21;i++){
			string lvName = "lv"+i ;
			string coverlvName = "coverlv"+i ;
			string lvText = "lvnum"+i ;
			MovieClip mc = mainMenu.getChildByName(lvName) as MovieClip ;
			MovieClip covermc = mainMenu.getChildByName(coverlvName) as MovieClip ;
			MovieClip lvt = mainMenu.getChildByName(lvText) as MovieClip ;
			mc.visible = false ;
			covermc.visible = false ;
			mc.mouseEnabled = false ;
			covermc.mouseEnabled = false ;
			
			lvt.visible = false ;
			lvt.mouseEnabled = false ;
		}
	}
	/// <summary>
	/// Shows every cover again, including those of unlocked levels; callers follow it with
	/// unHideLevelSelectionCover.
	/// </summary>
	void showLvSelection () {
		backBtn.visible = true ;
		backBtn.mouseEnabled = true ;
		for(int i=1;i<21;i++){
			string lvName = "lv"+i ;
			string coverlvName = "coverlv"+i ;
			string lvText = "lvnum"+i ;
			MovieClip mc = mainMenu.getChildByName(lvName) as MovieClip ;
			MovieClip covermc = mainMenu.getChildByName(coverlvName) as MovieClip ;
			MovieClip lvt = mainMenu.getChildByName(lvText) as MovieClip ;
			lvt.visible = true ;
			mc.visible = true ;
			covermc.visible = true ;
			mc.mouseEnabled = true ;
			covermc.mouseEnabled = true ;
		}
	}
	/// <summary>
	/// The title-screen counterpart of HideLvSelection, for the title, play, more and quit clips.
	/// </summary>
	void HideTitle () {
		gameTitle.visible = false ;
		gameTitle.mouseEnabled = false ;
		
		playBtn.visible = false ;
		playBtn.mouseEnabled = false ;
		
		moreBtn.visible = false ;
		quitBtn.visible = false ;
		moreBtn.mouseEnabled = false ;
		quitBtn.mouseEnabled = false ;
	}
	void showTitle () {
		gameTitle.visible = true ;
		gameTitle.mouseEnabled = true ;
		
		playBtn.visible = true ;
		playBtn.mouseEnabled = true ;
		
		moreBtn.visible = true ;
		moreBtn.mouseEnabled = true ;
		
		quitBtn.visible = true ;
		quitBtn.mouseEnabled = true ;
	}
	
	void setButtonPosition(){
		playBtn.visible = false ;
		moreBtn.visible = false ;
		quitBtn.visible = false ;
		gameTitle.x = Screen.width/2;
		playBtn.x = Screen.width/2 ;
		// Places more and quit 40 pixels either side of the center, offset by half their width;
		// for example, with a width of 800 and button widths of 100, more sits at 310 and quit at
		// 490.
		moreBtn.x = Screen.width/2-40-moreBtn.width/2f ;
		quitBtn.x = Screen.width/2+40+quitBtn.width/2f ;
	}
	
	/// <summary>
	/// Removes the menu clip from the stage and clears its references.
	/// </summary>
	void destroyMainMenu () {
		
		playBtn.removeEventListener( MouseEvent.MOUSE_DOWN, onClickPlayBtn ) ;
		
		backBtn.removeEventListener(MouseEvent.MOUSE_DOWN, onClickBackBtn) ;
		
		playBtn.removeEventListener( MouseEvent.MOUSE_ENTER, onEnterPlayBtn ) ;
		playBtn.removeEventListener( MouseEvent.MOUSE_LEAVE, onExitPlayBtn ) ;
		
		
		myStage.removeChild( mainMenu ) ;
		
		//Destroy Reference...
		playBtn = null ;
		backBtn = null ;
		mainMenu = null ;
	}
	
	/// <summary>
	/// The extra mouse-up listener returns the scale to 100% after a click as well as on leave.
	/// </summary>
	void setAddMouseHoverEvent(MovieClip mc){
		mc.addEventListener( MouseEvent.MOUSE_ENTER, onEnterPlayBtn ) ;
		mc.addEventListener( MouseEvent.MOUSE_LEAVE, onExitPlayBtn ) ;
		mc.addEventListener( MouseEvent.MOUSE_UP, onExitPlayBtn ) ;
	}
	
	/// <summary>
	/// Level buttons respond on mouse down, which calls onClickLvBtn.
	/// </summary>
	void setAddLvBtnEvent(MovieClip mc){
		mc.addEventListener( MouseEvent.MOUSE_DOWN, onClickLvBtn ) ;
	}
	
}
