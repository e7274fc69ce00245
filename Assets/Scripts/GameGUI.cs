/*
 * Draws and drives the driving scene's on-screen interface with Unity's immediate-mode GUI. It
 * reads the player's speed and touches to set the shared boost flag, and runs a small state
 * machine for the running HUD, the pause dialog, the game-over screen and a loading screen. Start
 * loads textures, caches the screen size and builds the dialog rectangles before Update and OnGUI
 * run. LeanTween slides those rectangles in and out, and OnAnimEnd switches states and freezes
 * time when they finish. Coroutines post and fetch scores with a remote score service and store
 * the results in PlayerPrefs.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Xml;

[Serializable]
public class GameGUI : MonoBehaviour {

	/// <summary>
	/// Assigned only by GetInstance; Start does not register the scene component here.
	/// </summary>
	[NonSerialized]
	private static GameGUI instance;
	public GUIStyle MainGUI;
	/// <summary>
	/// Screen width and height are cached once in Start, and every HUD and dialog rectangle is
	/// scaled from them, so a later resolution change is not picked up.
	/// </summary>
	private int w,h;
	/// <summary>
	/// Selects what OnGUI draws. The pause button moves it to PAUSED, OnAnimEnd moves it back to
	/// RUNNING, CarCrashed sets OVER, and the restart and menu buttons set LOADING.
	/// </summary>
	private GameStates GameState = GameStates.RUNNING;
	private GameObject target;
	private string PlayerName = "Player 1",lblString = "Enter Name";
	private bool ShowDialog,MainDialog,PauseDialog,isLoading;
	private int currentSpeed;
	private Texture2D LoadingTex,DialogBgTex,PauseDlgTex,PauseBgTex,BigFrameTex,SmallFrameTex,GameOverBgTex1,GameOverBgTex2,GameOverBgTex3,CoinsCollectedTex,OverallTopScoreTex,PlayerTopScoreTex,PlayerScoreTex,NameDlgTex;
	public GUIStyle ResumeBtnStyle,MenuBtnStyle,RestartBtnStyle,GOMenuBtnStyle,GORestartBtnStyle,SubmitBtnStyle,NameTfStyle,LeaderBoardsStyle,PauseBtnStyle,CameraBtnStyle;
	private int minutes =0,seconds =0,fraction = 0;

	public Texture2D BoostBtnTex;
	private Texture2D SpeedMeterNeedle,SpeedOMeter;
	private Texture2D HudBg1,HudBg2;
	
	public Rect BoostBtnRect,BarFrameRect,BarInnerRect;
	public Texture2D BoostBtnSelectedTex,BoostBarFrameTex,BoostBarRedTex,BoostBarBrownTex, BoostBarGreenTex;
	
	public GameObject mainCamera;
	public CameraSmoothFollow cameraScript;
	float StartTime;
	LTRect DialogsBgRect,PauseDlgRect,GOBigFrameRect,GOSmallFrameRect;
	
	/// <summary>
	/// StartAnimation starts true so the first pause or game-over draw launches its slide-in tween,
	/// then it is cleared so the tween starts once. EndAnimation is raised by Resume to launch the
	/// slide-out.
	/// </summary>
	bool StartAnimation = true,EndAnimation,ShowAds;
	
	public bool ispause = true;
	public bool isMyad=true;
	public float executedTime =0f;
	[NonSerialized]
	public static bool gamePaused;
	
	public GUIStyle health_bg;
	public GUIStyle health_color;
	public GUIStyle health_low_color;
	
	/// <summary>
	/// The static fields below keep their values across Application.LoadLevel, which is why Start
	/// resets them each time the scene starts.
	/// </summary>
	[NonSerialized]
	public static int tank_pos ;
	public bool check1 ;
	
	/// <summary>
	/// Set to 200 in Start, lowered by the frame time in Update and raised by 25 in dec.
	/// </summary>
	[NonSerialized]
	public static float myTimer;
	
	public GameObject GrayCarry;
	[NonSerialized]
	public static bool IsMyBoot;
	private string textTime ;
	
	public Texture MyGameOver;
	
	/// <summary>
	/// Read from the "prev" PlayerPrefs key in Start and shown on the HUD and game-over screen; it
	/// is not the BEST_SCORE_KEY value that ShowGameOverDialog updates.
	/// </summary>
	private int best_score ;
	[NonSerialized]
	public static int MyTopPrevScore ;
	/// <summary>
	/// Raised by the pause button and cleared by Resume. overgame is raised by CarCrashed and
	/// cleared by the game-over restart button.
	/// </summary>
	[NonSerialized]
	public static bool pausedgame;
	[NonSerialized]
	public static bool overgame;

	private GameObject hummer;
	public int BoostBarCount;
	public float t;
	public float ww;


	/// <summary>
	/// Resets per-run state, then loads every texture and button skin from Resources. Update and
	/// OnGUI depend on the fields set here: target, w and h, the camera script and the LTRects.
	/// </summary>
	public void  Start (){
		best_score = PlayerPrefs.GetInt("prev");
		MyTopPrevScore = 0;
		minutes = 0;seconds = 0;fraction = 0;
		IsMyBoot = false;
		tank_pos = 0;
		myTimer = 200;
		check1 = false;
		
		// Restores normal time, because the pause and game-over flows leave Time.timeScale at 0.
		Time.timeScale = 1;
		w = Screen.width;
		h = Screen.height;
		
		target = GameObject.Find(GameControl.PlayerCar);
		
		ispause = true;
		isMyad = true;
		
		pausedgame = false;
		overgame = false;
		
		StartCoroutine("GetBestScore");
		
		health_bg.normal.background = (Texture2D)Resources.Load("healthBar_bg");
		health_color.normal.background = (Texture2D)Resources.Load("health_color");
		health_low_color.normal.background = (Texture2D)Resources.Load("health_low");
		
		SpeedMeterNeedle = Resources.Load("Needle") as Texture2D;
		SpeedOMeter = Resources.Load("SpeedMeter") as Texture2D;
		
		HudBg1 = Resources.Load("traffice/player-top-score") as Texture2D;
		HudBg2 = Resources.Load("traffice/over-take") as Texture2D;

		PauseBtnStyle.normal.background = Resources.Load("traffice/pause-icon") as Texture2D;
		PauseBtnStyle.hover.background = PauseBtnStyle.active.background = Resources.Load("traffice/pause-icon-hover") as Texture2D;

		CameraBtnStyle.normal.background = Resources.Load("traffice/camera-icon") as Texture2D;
		CameraBtnStyle.hover.background = CameraBtnStyle.active.background = Resources.Load("traffice/camera-icon-hover") as Texture2D;

		LoadingTex = Resources.Load("LoadingBg") as Texture2D;
		DialogBgTex = Resources.Load("DialogBackground") as Texture2D;
		PauseBgTex = Resources.Load("traffice/paused-screen") as Texture2D;
				
		GameOverBgTex2 = Resources.Load("traffice/game-over") as Texture2D;
		CoinsCollectedTex = Resources.Load("traffice/overtake_score") as Texture2D;
		PlayerTopScoreTex = Resources.Load("PlayerTopScore") as Texture2D;
		PlayerScoreTex = Resources.Load("traffice/Distnc") as Texture2D;

		NameDlgTex = Resources.Load("PopupNameBg") as Texture2D;

		ResumeBtnStyle.normal.background = Resources.Load("traffice/resume") as Texture2D;
		ResumeBtnStyle.hover.background = ResumeBtnStyle.active.background = Resources.Load("traffice/resume-hover") as Texture2D;
		
		MenuBtnStyle.normal.background = Resources.Load("traffice/menu") as Texture2D;
		MenuBtnStyle.hover.background = MenuBtnStyle.active.background = Resources.Load("traffice/menu-hover") as Texture2D;
		
		RestartBtnStyle.normal.background = Resources.Load("traffice/restart") as Texture2D;
		RestartBtnStyle.hover.background = RestartBtnStyle.active.background = Resources.Load("traffice/restart-hover") as Texture2D;
		
		SubmitBtnStyle.normal.background = Resources.Load("SubmitOff") as Texture2D;
		SubmitBtnStyle.hover.background = SubmitBtnStyle.active.background = Resources.Load("SubmitOn") as Texture2D;
		NameTfStyle.normal.background = Resources.Load("TextBg") as Texture2D;
		
		GOMenuBtnStyle.normal.background = Resources.Load("traffice/menu") as Texture2D;
		GOMenuBtnStyle.hover.background = GOMenuBtnStyle.active.background = Resources.Load("traffice/menu-hover") as Texture2D;
		
		GORestartBtnStyle.normal.background = Resources.Load("traffice/restart") as Texture2D;
		GORestartBtnStyle.hover.background = GORestartBtnStyle.active.background = Resources.Load("traffice/restart-hover") as Texture2D;
		
		LeaderBoardsStyle.normal.background = Resources.Load("LeaderOff") as Texture2D;
		LeaderBoardsStyle.hover.background = LeaderBoardsStyle.active.background = Resources.Load("LeaderOn") as Texture2D;

		// The boost button is a square 0.175 of the screen width on each side. For example, at
		// 800x480 it is (628, 336, 140, 140); Update hit-tests touches against this rect.
		BoostBtnRect = new Rect( 0.785f*w, 0.70f*h, 0.175f*w, 0.175f*w);
		BoostBtnTex = Resources.Load("traffice/boost-btn") as Texture2D;
		BoostBtnSelectedTex = Resources.Load("traffice/boost-btn-hover") as Texture2D;
		BoostBarFrameTex = Resources.Load("BarFrame") as Texture2D;
		BoostBarRedTex = Resources.Load("BarRed") as Texture2D;
		BoostBarBrownTex = Resources.Load("BarBrown") as Texture2D;
		BoostBarGreenTex = Resources.Load("BarGreen") as Texture2D;
		
		mainCamera = GameObject.Find("Camera");
		cameraScript = mainCamera.GetComponent<CameraSmoothFollow>();
		
		DialogsBgRect = new LTRect(0f,0f,w,h);
		// The pause panel starts just past the right edge (x = w). ShowPauseDialog slides it to w
		// - 0.98h so its right side meets the screen edge.
		PauseDlgRect = new LTRect(w,0,0.98f*h,h);
		
		// The big game-over frame starts one screen height above the view and drops to y = 0. The
		// small frame starts off the right edge and slides to x = 0.74h.
		GOBigFrameRect = new LTRect(0.1f*h,-h,0.99f*h,h);
		GOSmallFrameRect = new LTRect(w,0.2f*h,0.67f*h,0.6f*h);
		
		ShowAds = false;
	}

	public void Update (){
		
		hummer = GameObject.Find("Hummer(Clone)");
		print (hummer);
		myTimer -= Time.deltaTime;
		
		// This runs every frame while isCrashed stays true, so a new CarCrashed coroutine starts
		// each frame; each one sets the same state and pauses audio after a second.
		if(GameControl.isCrashed)
			StartCoroutine(CarCrashed());

		// The speed is the truncated magnitude of the player car's rigidbody velocity. ShowHUD
		// also uses it to angle the speedometer needle.
		currentSpeed = (int)target.rigidbody.velocity.magnitude;
		
		// Touch y runs upward from the bottom while GUI rects run downward from the top, so y is
		// flipped before the hit test. Touches are applied in list order: an ended or canceled
		// touch anywhere clears boost, and a held touch on the button sets it. The last touch in
		// the list therefore decides the result.
		foreach (Touch t in Input.touches) {
				if (t.phase != TouchPhase.Canceled && t.phase != TouchPhase.Ended) {
					Vector2 boostBtnCoords = new Vector2(t.position.x, Screen.height - t.position.y);

					if (BoostBtnRect.Contains(boostBtnCoords)) {
						GameControl.isBoosted = true;
					}

				} else if (t.phase == TouchPhase.Canceled || t.phase == TouchPhase.Ended) {
					GameControl.isBoosted = false;
				}
			}
		
		// Without boost, a car above NormalSpeed is clamped. Its velocity is replaced with
		// NormalSpeed along z only, which also drops any sideways or vertical component.
		if (GameControl.isBoosted) {
			GameControl.GetInstance().Speed = GameControl.GetInstance().TopSpeed;
		} else {
			if (currentSpeed > GameControl.GetInstance().NormalSpeed) {
				GameControl.GetInstance().Speed = GameControl.GetInstance().NormalSpeed;
				target.rigidbody.velocity = new Vector3(0,0, GameControl.GetInstance().NormalSpeed);
			}
		}
		
	}
	
	public IEnumerator CarCrashed(){
		GameState = GameStates.OVER;
		overgame = true;
		
		yield return new WaitForSeconds(1);
		AudioListener.pause = true;
	}
	
	/// <summary>
	/// Hides the banner on each OnGUI call and shows it again only in the paused and game-over
	/// states. It forces full opacity, then draws the screen for the current GameState.
	/// </summary>
	public void OnGUI () {
		
		AdsManager.HideBanner();
		
		var color = GUI.color;
		color.a = 1f;
		GUI.color = color;
		
		switch(GameState){
			
			case GameStates.RUNNING :
				ShowHUD();
				break;
			
			case GameStates.PAUSED :
				ShowPauseDialog();
				AdsManager.ShowBanner();
				AdsManager.ShowAdmobInterstitial();
				break;
			
			case GameStates.OVER :
				ShowGameOverDialog();
				AdsManager.ShowBanner();
				AdsManager.ShowHeyzapInterstitial();
				break;
				
			case GameStates.LOADING :
				ShowLoading();
				break;
		}
	}
	
	/// <summary>
	/// Called for every OnGUI event while the game is over, so the best-score check and PlayerPrefs
	/// writes below repeat on each call. The slide-in completes with PAUSED, which sets the time
	/// scale to 0 once the frames arrive.
	/// </summary>
	public void ShowGameOverDialog(){
		
		if(StartAnimation){
			StartAnimation = false;
			// Snaps the background alpha to 0, then fades it back to 1 after a half-second delay.
			LeanTween.alpha(DialogsBgRect,0f,0.001f);
			LeanTween.alpha(DialogsBgRect,1f,0.5f).setDelay(0.5f);
			LeanTween.move(GOBigFrameRect,new Vector2(GOBigFrameRect.rect.x,0),1f).setEase(LeanTweenType.easeOutQuad);
			LeanTween.move(GOSmallFrameRect,new Vector2(0.74f*h,GOSmallFrameRect.rect.y),1f).setEase(LeanTweenType.easeOutQuad).setOnComplete((object param) => OnAnimEnd((GameStates)param)).setOnCompleteParam(GameStates.PAUSED);
		}
		
		var bestScore = 0;
		var currentScore = GameControl.score;
		
		// With no stored best, the current score is saved and bestScore stays 0. A positive
		// current score is then written again by the check below. For example, stored 50 and
		// current 70 writes 70; that write is only flushed by a later PlayerPrefs.Save, such as in
		// SaveCoins.
		if (PlayerPrefs.HasKey(GameControl.BEST_SCORE_KEY)) {
			bestScore = PlayerPrefs.GetInt(GameControl.BEST_SCORE_KEY);
		} else {
			PlayerPrefs.SetInt(GameControl.BEST_SCORE_KEY, GameControl.score);
			PlayerPrefs.Save();
		}
		
		if (bestScore < currentScore) {
			PlayerPrefs.SetInt(GameControl.BEST_SCORE_KEY, currentScore);
		}
		
		var overtakeScore = string.Empty + PlayerCar_Script.OverTakeScore;

		GUI.DrawTexture(new Rect(Screen.width*0.05f, 0*Screen.height, 0.9f * Screen.width, 0.85f * Screen.height), MyGameOver);


		GUI.BeginGroup(GOBigFrameRect.rect);

		var bigFrameWidth = (int)GOBigFrameRect.rect.width;
		var bigFrameHeight = (int)GOBigFrameRect.rect.height;

		GUI.DrawTexture(new Rect(0.15f*Screen.width, 0.3f*Screen.height, 0.2f * Screen.width, 0.08f*Screen.height), CoinsCollectedTex);
		MainGUI.fontSize = GameControl.GetFontSize(25);
		MainGUI.alignment = TextAnchor.MiddleCenter;
		GUI.Label(new Rect(0.15f * Screen.width, 0.37f*Screen.height, 0.2f * Screen.width, 0.1f * Screen.height), overtakeScore, MainGUI);
		
		// Button rects inside the group are measured from the group's own origin, so they move
		// with the frame as it slides. Both buttons restore the time scale because OnAnimEnd set
		// it to 0.
		if (GUI.Button(new Rect(0.45f*bigFrameWidth,0.7f*bigFrameHeight,0.25f*bigFrameWidth,0.09f*bigFrameHeight),"",GORestartBtnStyle)) {
			overgame = false;
			Time.timeScale = 1;
			GameState = GameStates.LOADING;
			SaveCoins();
			GameControl.GetInstance().ResetGameData();
			Application.LoadLevel(2);
		}
		
		if (GUI.Button(new Rect(0.71f*bigFrameWidth,0.7f*bigFrameHeight,0.25f*bigFrameWidth,0.09f*bigFrameHeight),"",GOMenuBtnStyle)) {
			if (!ShowAds) ShowAds = true;
			GameState = GameStates.LOADING;
			SaveCoins();
			GameControl.GetInstance().ResetGameData();
			Time.timeScale = 1;
			Application.LoadLevel(0);
		}
		
		GUI.EndGroup();
		
		GUI.BeginGroup(GOSmallFrameRect.rect);
		
		var frameWidth = (int)GOSmallFrameRect.rect.width;
		var frameHeight = (int)GOSmallFrameRect.rect.height;

		GUI.DrawTexture(new Rect(0.34f*frameWidth, 0.18f*frameHeight, 0.45f * frameWidth, 0.13f*frameHeight), PlayerScoreTex);
		
		GUI.DrawTexture(new Rect(0.001f*frameWidth,0.52f*frameHeight,0.5f*frameWidth,0.2f*frameHeight),PlayerTopScoreTex);

		// The branches are tested in order, so a score of exactly 100 matches the 40 < x <= 100
		// branch and shows "40 Km". Scores of 20 or less, or 800 and up, show no label.
		if (PlayerCar_Script.OverTakeScore > 20 && PlayerCar_Script.OverTakeScore <= 40)
		{
			GUI.Label(new Rect(0.2f * bigFrameWidth , 0.17f * bigFrameHeight, 0.35f * bigFrameWidth, 0.1f * bigFrameHeight), "20 Km" , MainGUI);
			print("20 Km   at game over");
		}
		else if (PlayerCar_Script.OverTakeScore > 40 && PlayerCar_Script.OverTakeScore <= 100)
			GUI.Label(new Rect(0.2f * bigFrameWidth , 0.17f * bigFrameHeight, 0.35f * bigFrameWidth, 0.1f * bigFrameHeight), "40 Km" , MainGUI);
		else if (PlayerCar_Script.OverTakeScore >= 100 && PlayerCar_Script.OverTakeScore <= 200)
			GUI.Label(new Rect(0.2f * bigFrameWidth , 0.17f * bigFrameHeight, 0.35f * bigFrameWidth, 0.1f * bigFrameHeight), "80 Km" , MainGUI);
		else if (PlayerCar_Script.OverTakeScore >= 200 && PlayerCar_Script.OverTakeScore <= 400)
			GUI.Label(new Rect(0.2f * bigFrameWidth , 0.17f * bigFrameHeight, 0.35f * bigFrameWidth, 0.1f * bigFrameHeight), "100 Km" , MainGUI);
		else if (PlayerCar_Script.OverTakeScore >= 400 && PlayerCar_Script.OverTakeScore < 800)
			GUI.Label(new Rect(0.2f * bigFrameWidth , 0.17f * bigFrameHeight, 0.35f * bigFrameWidth, 0.1f * bigFrameHeight), "30 Km" , MainGUI);
		
		string bestScoreText = string.Empty + best_score ;
		GUI.Label(new Rect(0.001f * bigFrameWidth, 0.44f * bigFrameHeight, 0.35f * bigFrameWidth, 0.1f * bigFrameHeight), bestScoreText, MainGUI);
		
		GUI.EndGroup();
	}
	
	/// <summary>
	/// On first entry it fades the background in and slides the panel in; when the slide finishes,
	/// OnAnimEnd(PAUSED) stops time. Resume raises EndAnimation, which slides the panel out and
	/// returns to RUNNING through OnAnimEnd.
	/// </summary>
	public void ShowPauseDialog(){
		
		if(StartAnimation){
			StartAnimation = false;
			LeanTween.alpha(DialogsBgRect,1f,0.5f);
			LeanTween.move(PauseDlgRect,new Vector2(w-0.98f*h,PauseDlgRect.rect.y),0.5f).setEase(LeanTweenType.easeOutQuad).setOnComplete((object param) => OnAnimEnd((GameStates)param)).setOnCompleteParam(GameStates.PAUSED);
		}
		
		GUI.DrawTexture(DialogsBgRect.rect,PauseBgTex);		
		
		if(GUI.Button(new Rect(0.53f*Screen.width,0.4f*Screen.height,0.2f*Screen.width,0.2f*Screen.height),"", ResumeBtnStyle))
		{
			// Time resumes before the slide-out tween starts. Audio resumes only when GameControl
			// reports the volume as on.
			Time.timeScale = 1;
			
			pausedgame = false;
			
			EndAnimation = true;
			
			if (GameControl.GetInstance().VolumeOn) AudioListener.pause = false;
		}
		
		if(GUI.Button(new Rect(0.4f*Screen.width,0.65f*Screen.height,0.2f*Screen.width,0.2f*Screen.height),"",MenuBtnStyle))
		{
			if (!ShowAds) ShowAds = true;
			Time.timeScale = 1;
			Application.LoadLevel(0);
			GameState = GameStates.LOADING;
			GameControl.GetInstance().ResetGameData();
		}
		
		if(GUI.Button(new Rect(0.28f*Screen.width,0.4f*Screen.height,0.2f*Screen.width,0.2f*Screen.height),"",RestartBtnStyle))
		{
			Time.timeScale = 1;
			GameState = GameStates.LOADING;
			GameControl.GetInstance().ResetGameData();
			Application.LoadLevel(2);
		}
		
		if(EndAnimation){
			EndAnimation = false;
			LeanTween.alpha(DialogsBgRect,0f,0.5f);
			LeanTween.move(PauseDlgRect,new Vector2(w,PauseDlgRect.rect.y),0.5f).setEase(LeanTweenType.easeOutQuad).setOnComplete((object param) => OnAnimEnd((GameStates)param)).setOnCompleteParam(GameStates.RUNNING);
		}
	}
	
	/// <summary>
	/// RUNNING restores the state and re-arms StartAnimation for the next pause. PAUSED freezes
	/// time and leaves GameState alone, so the paused or game-over screen stays drawn. Other states
	/// do nothing.
	/// </summary>
	public void OnAnimEnd(GameStates state){
	
		switch(state){
			case GameStates.RUNNING :
				GameState = state;
				StartAnimation = true;
			break;
			case GameStates.PAUSED :
				Time.timeScale = 0;
				if (!ShowAds) ShowAds = true;
			break;
		}
	}
	
	
	public void ShowLoading(){
		
		GUI.DrawTexture(new Rect(0,0,w,h),LoadingTex);
		MainGUI.fontSize = GameControl.GetFontSize(10);
		MainGUI.normal.textColor = Color.white;
		MainGUI.alignment = TextAnchor.MiddleCenter;
		// Centres a box half the screen width wide and one tenth of it tall. For example, at
		// 800x480 the label rect is (200, 200, 400, 80).
		GUI.Label(new Rect(0.5f*w-0.5f*w*0.5f,0.5f*h-0.1f*w*0.5f,0.5f*w,0.1f*w),"Loading...",MainGUI);
	}
	
	/// <summary>
	/// Adds this run's coins to the stored total. For example, a stored total of 120 plus 30
	/// collected saves 150.
	/// </summary>
	public void SaveCoins(){
		var newCoinsAmount = GameControl.coins + PlayerPrefs.GetInt(GameControl.COINS_KEY);
		PlayerPrefs.SetInt(GameControl.COINS_KEY,newCoinsAmount);
		PlayerPrefs.Save();
	}
	
	public void ShowHUD(){
		
		var isBoosted = GameControl.isBoosted;
		
		MainGUI.fontSize = GameControl.GetFontSize(25);
		MainGUI.fontStyle = FontStyle.Italic;
		MainGUI.alignment = TextAnchor.MiddleCenter;
		GUI.DrawTexture(new Rect(0,0, 0.29f*w ,0.08f*w),HudBg1);
		GUI.Label(new Rect(0.04f*w ,0.0150f*h,0.19f*w,0.1f*h), string.Empty + best_score ,MainGUI);
		GUI.DrawTexture(new Rect(w-0.29f*w,0,0.29f*w,0.08f*w),HudBg2);

		var overtakeScore = string.Empty + PlayerCar_Script.OverTakeScore;
		GUI.Label(new Rect(0.81f*w , 0.0150f*h , 0.16f*w, 0.1f*h),overtakeScore,MainGUI);
		
		// Pausing mutes audio and re-arms StartAnimation. It also starts a fade of the dialog
		// background to 0, which ShowPauseDialog then fades up to 1.
		if(GUI.Button(new Rect(w-0.09f*w ,0.140f*h ,0.08f*w ,0.049f*w),"",PauseBtnStyle)){
			AudioListener.pause = true;
			StartAnimation = true;
			GameState = GameStates.PAUSED;
			pausedgame = true;
			LeanTween.alpha(DialogsBgRect,0f,0.5f);
		}
		
		if(GUI.Button(new Rect( 0.02f*w ,0.130f*h ,0.1f*w , 0.09f*w),"",CameraBtnStyle)){
			// Switches to the high view (height 50, distance 15) only from height 12 while not
			// crashed. Every other case sets the low view (height 12, distance 20), so after a
			// crash the button can only return the camera to the low view.
			if (cameraScript.height==12 && !GameControl.isCrashed) {
				cameraScript.height=50;
				cameraScript.distance=15;
			} else {
				cameraScript.height=12;
				cameraScript.distance=20;
			}
		}
		
		if (isBoosted) {
			GUI.DrawTexture(BoostBtnRect, BoostBtnSelectedTex);
		} else {
			GUI.DrawTexture(BoostBtnRect, BoostBtnTex);
		}
		
		GUI.BeginGroup(new Rect(0.03f*w, 0.65f*h, 200, 200));
		
		Rect speedMeterRect = new Rect(0, 0, 200, 200);
		GUI.DrawTexture (speedMeterRect, SpeedOMeter);
		
		// The needle sits on the 200x200 dial with its lower end at the centre (99.5, 99.5). The
		// rotation is speed × 0.78 − 140 degrees: 0 gives −140°, 100 gives −62°, and 180 gives
		// about 0.4°.
		Rect needleRect = new Rect(94, 25, 12, 80);
		Vector2 needlePivot = new Vector2(99.5f, 99.5f);
		GUIUtility.RotateAroundPivot((currentSpeed * 0.78f) - 140, needlePivot);
		
		
		Matrix4x4 savedMatrix = GUI.matrix;
		
		GUI.DrawTexture (needleRect, SpeedMeterNeedle);
	
		GUI.matrix = savedMatrix;
			
		GUI.EndGroup();
	}
	
	/// <summary>
	/// Creates the instance with new when none is set; nothing else assigns instance.
	/// </summary>
	public static GameGUI GetInstance(){
		if (instance== null) instance = new GameGUI();
		return instance;
	}
	
	public void dec () {
		myTimer += 25;
	}
	
	/// <summary>
	/// Posts the name and current score to the score service's createPlayer call and parses its XML
	/// reply. Setting XmlResolver to null keeps the parser from fetching external resources.
	/// </summary>
	public IEnumerator CreatePlayer(string PName)  {
		
		var url = "https://api.scoreoid.com/v1/createPlayer";
		var form = new WWWForm();
		form.AddField("api_key", "YOUR_SCOREOID_API_KEY");
		form.AddField("game_id", "YOUR_SCOREOID_GAME_ID");
		form.AddField("response", "xml");
		form.AddField("username", PName);
		form.AddField("score", GameControl.score);
		form.AddField("unique_id", "2");
		
		// Sending Data
		var www = new WWW(url, form);
		
		yield return www;
		
		if (www.error == null) {
			
			var xml = new XmlDocument();
			xml.XmlResolver = null;
			xml.LoadXml(www.text);
			
			var NodesLst =  xml.GetElementsByTagName("error");
			
			// Only the "username already exists" error text reopens the name dialog with a new
			// prompt; any other error text is ignored.
			if (NodesLst.Count > 0)    // if there is an error. meaning player exists
			{
				var Error = NodesLst[0].InnerText;
				if (Error.Equals("A player with that username already exists"))
				{
					ShowDialog = true;
					lblString = PName + " already exists enter another name.";
				}
			}
			else   // if there is no error, meaning player might be created
			{
				Debug.Log("Request Completed!: " + www.text); 
				
				// Success stores the PlayerName field, not the PName argument, and marks the
				// player as existing.
				PlayerPrefs.SetString(GameControl.PLAYER_NAME_KEY,PlayerName);
				PlayerPrefs.SetInt(GameControl.PLAYER_EXISTS_KEY,1);
				PlayerPrefs.Save();
				
				MainDialog = true;
			}

		} else {
			Debug.Log("WWW Error: " + www.error);
		}
	}
	
	
	/// <summary>
	/// Posts the score under PName and only logs the reply or the error; nothing is stored.
	/// </summary>
	public IEnumerator SendScore(string PName){
		
		Debug.Log("Sending Score");
		var url = "https://api.scoreoid.com/v1/createScore";
		var form = new WWWForm();
		form.AddField("api_key", "YOUR_SCOREOID_API_KEY");
		form.AddField("game_id", "YOUR_SCOREOID_GAME_ID");
		form.AddField("response", "xml");
		form.AddField("username", PName);
		form.AddField("score", GameControl.score);
		
		var www = new WWW(url, form);
		
		yield return www;
		
		if (www.error == null) {
			Debug.Log("request completed!: " + www.text);
		} else {
			Debug.Log("WWW Error: " + www.error);
		}
	}
	
	
	/// <summary>
	/// Requests the player named "DefaultPlayer" and only logs the result.
	/// </summary>
	public IEnumerator GetPlayer() {
		
		var url = "https://api.scoreoid.com/v1/getPlayer";
		var form = new WWWForm();
		form.AddField("api_key", "YOUR_SCOREOID_API_KEY");
		form.AddField("game_id", "YOUR_SCOREOID_GAME_ID");
		form.AddField("response", "xml");
		form.AddField("username", "DefaultPlayer");
		
		
		var www = new WWW(url, form);
		
		yield return www;
		
		if (www.error == null) {
			
			Debug.Log("request completed!: " + www.text);
			
		} else {
			Debug.Log("WWW Error: " + www.error);
		}
	}
	
	/// <summary>
	/// Started from Start. It asks for the single top score, ordered by score, and caches that
	/// player's name and score in PlayerPrefs.
	/// </summary>
	public IEnumerator GetBestScore(){
		
		var url = "https://api.scoreoid.com/v1/getBestScores"; 
		var form = new WWWForm();
		form.AddField("api_key", "YOUR_SCOREOID_API_KEY");
		form.AddField("game_id", "YOUR_SCOREOID_GAME_ID");
		form.AddField("response", "xml");
		form.AddField("order_by", "score");
		form.AddField("limit", 1);
		
		var www = new WWW(url, form);
		yield return www;
		
		if (www.error == null) {
			
			Debug.Log("request completed!: " + www.text);
			
			var xml = new XmlDocument();
			xml.XmlResolver = null;
			xml.LoadXml(www.text);
			
			// Reads the first player and score elements only, matching limit 1; an empty result
			// stores nothing, and a non-numeric score makes int.Parse throw.
			if (xml.GetElementsByTagName("player").Count == 0)
				yield break;
			var game_player = xml.GetElementsByTagName("player")[0].Attributes.GetNamedItem("username").Value;
			var game_bestscore = int.Parse(xml.GetElementsByTagName("score")[0].Attributes.GetNamedItem("score").Value);
			
			PlayerPrefs.SetString(GameControl.GAME_BESTSCORED_PLAYER_KEY,game_player);
			PlayerPrefs.SetInt(GameControl.GAME_BESTSCORE_KEY,game_bestscore);
			
			PlayerPrefs.Save();
			
		} else {
			Debug.Log("WWW Error: " + www.error);
		}
	}
	
	public bool CheckInternet(){
		return Network.player.ipAddress != "0.0.0.0";
	}
}
