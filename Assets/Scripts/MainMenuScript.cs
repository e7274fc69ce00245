/*
 * Draws the main menu each frame with Unity's immediate-mode GUI: a title image, a column of play,
 * help, sound and more-games buttons, and help, loading and quit-confirmation overlays. Start
 * caches the screen size, loads textures from Resources into the GUIStyles and builds layout rects
 * from fractions of width and height, so it has to run before the first OnGUI. OnGUI shows either
 * the quit dialog or the menu. MapMenu writes the sound toggle into GameControl's VolumeOn each
 * frame, and Update turns that flag into AudioListener.pause.
 */
using UnityEngine;

public class MainMenuScript :  MonoBehaviour {
	/// <summary>
	/// Screen width and height, read once in Start; every LTRect layout is built from these rather
	/// than from the live Screen values.
	/// </summary>
	private int w;
	private int h;
	public Texture BackgroundTexture;
	private Texture HelpTexture;
	public static bool isMenuAds = true;
	
	private Texture AboutTex;
	private Texture TitleTex;
	private Texture LoadingTex;
	private bool showAbout;
	
	private bool firstStart = true;
	public Texture HelpButtonTexture;
	public GUIStyle HelpButtonStyle;
	
	public Texture OkButtonTexture;
	public GUIStyle OkButtonStyle;
    public GUIStyle MainGUI;
    public GUIStyle AboutMoreAppsStyle;
    public GUIStyle BackButtonStyle;
	public GUIStyle PlayBtnStyle;
	public GUIStyle RateBtnStyle;
	public GUIStyle MoreAppsStyle;
	public GUIStyle SoundBtnStyle;
	
	private bool isLoading = false;

    private LTRect AboutWindowRect;
    private LTRect LevelButton;
	private LTRect SoundBtnRect;
    private LTRect TileRect;
    private LTRect PlayBtnRect;
    private LTRect AboutBtnRect;
    private LTRect RateBtnRect;
    private LTRect MoreAppsBtnRect;
    private LTRect HelpBtnRect;
    private LTRect ExitBtnRect;
	
	private Texture SoundOn;
	private Texture SoundOff;
	
	public  bool sound;
	public  bool backKeyPressed;
	public GUIStyle exit_bg;
	public GUIStyle exit_no;
	public GUIStyle exit_yes;
	
	public float rotationangle = 0;
	public bool help = false;

    public void Start() {
		// Resets the global time scale to 1 so the menu runs at normal speed even if the previous
		// scene left time scaled or stopped.
		Time.timeScale = 1;
		help = false;
		backKeyPressed = false;
        w = Screen.width;
        h = Screen.height;
		// Starting true means MapMenu sets VolumeOn to true on the first drawn frame, whatever
		// value GameControl held before.
		sound = true;
		AboutTex     = Resources.Load("aboutus") as Texture;
		TitleTex     = Resources.Load("traffice/trafic-float-expert-tittle") as Texture;
		LoadingTex   = Resources.Load("LoadingBg") as Texture;
		
		SoundOn  = Resources.Load("traffice/sound-on") as Texture;
		SoundOff = Resources.Load("traffice/sound-off") as Texture;

		AboutMoreAppsStyle.normal.background = Resources.Load("traffice/more-games") as Texture2D;
		AboutMoreAppsStyle.hover.background  = Resources.Load("moreAppsPressed") as Texture2D;
		AboutMoreAppsStyle.active.background = Resources.Load("moreAppsPressed") as Texture2D;
		
		BackButtonStyle.normal.background    = Resources.Load("BackOff") as Texture2D;
		BackButtonStyle.hover.background     = Resources.Load("BackOn") as Texture2D;
		BackButtonStyle.active.background    = Resources.Load("BackOn") as Texture2D;
		
		HelpButtonStyle.normal.background    = Resources.Load("traffice/help") as Texture2D;
		HelpButtonStyle.hover.background     = Resources.Load("traffice/help-hover") as Texture2D;
		HelpButtonStyle.active.background    = Resources.Load("traffice/help-hover") as Texture2D;
		
		OkButtonStyle.normal.background      = Resources.Load("traffice/ok btn") as Texture2D;
		OkButtonStyle.hover.background       = Resources.Load("traffice/ok btn") as Texture2D;
		OkButtonStyle.active.background      = Resources.Load("traffice/ok btn") as Texture2D;
		
		PlayBtnStyle.normal.background       = Resources.Load("traffice/play") as Texture2D;
		PlayBtnStyle.hover.background        = Resources.Load("traffice/play-hover") as Texture2D;
		PlayBtnStyle.active.background       = Resources.Load("traffice/play-hover") as Texture2D;
		
		RateBtnStyle.normal.background       = Resources.Load("btnRate") as Texture2D;
		RateBtnStyle.hover.background        = Resources.Load("btnRatePressed") as Texture2D;
		RateBtnStyle.active.background       = Resources.Load("btnRatePressed") as Texture2D;

		
		MoreAppsStyle.normal.background      = Resources.Load("traffice/more-games") as Texture2D;
		MoreAppsStyle.hover.background       = Resources.Load("traffice/more-games-hover") as Texture2D;
		MoreAppsStyle.active.background      = Resources.Load("traffice/more-games-hover") as Texture2D;
		
		SoundBtnStyle.normal.background      = Resources.Load("btnSound") as Texture2D;
		
		
		
		HelpTexture = Resources.Load("traffice/help-screem(1)") as Texture2D;
		
		AboutWindowRect = new LTRect(0, 0, w, h);
        // Square container for the button column, sized from width on both axes; on an 800x480
        // screen it is 400x400 at (48, 192).
        LevelButton = new LTRect(0.06f * w, 0.4f * h, 0.5f * w, 0.5f * w);
		// Height also uses width so the icon keeps a near-square shape on any aspect ratio.
		SoundBtnRect = new LTRect(0.9f * w, 0.03f * h, 0.06f * w, 0.05f*w);
        TileRect = new LTRect(0*w, 0.09f * h, 0.65f * w, 0.2f*h);
        // A 0.06w square at the bottom-left, with y = h - 0.07w leaving a 0.01w margin below it.
        AboutBtnRect = new LTRect(0.01f * w, h - 0.07f * w, 0.06f * w, 0.06f * w);
		
		exit_bg.normal.background = Resources.Load("traffice/do-you-want-to-quit") as Texture2D;
		exit_no.normal.background = Resources.Load("traffice/no") as Texture2D;
		exit_no.active.background = Resources.Load("traffice/no-hover") as Texture2D;
		exit_yes.normal.background = Resources.Load("traffice/yes") as Texture2D;
		exit_yes.active.background = Resources.Load("traffice/yes-hover") as Texture2D;
	}
		
	public void OnGUI() {
		
		// Escape, which Unity also reports for the Android back key, sets a flag that stays set
		// until the "no" button clears it.
		if(Input.GetKeyDown(KeyCode.Escape))
			backKeyPressed = true;
		
		// While the quit dialog is up, the menu and its overlays are not drawn, so their buttons
		// cannot be pressed.
		if(backKeyPressed)
		{
			GUI.Label( new Rect(0.25f*w, 0.05f*h, 0.6f*w, 0.9f*h),"",exit_bg);
			if(GUI.Button(new Rect(0.42f*w, 0.6f*h, 0.1f*w, 0.1f*w),"",exit_yes))
			{Application.Quit();}
			if(GUI.Button(new Rect(0.57f*w, 0.6f*h, 0.1f*w, 0.1f*w),"",exit_no))
			{backKeyPressed = false;}
			}
		else{
			
 
        MapMenu();
		
		// Drawn after MapMenu so the loading screen covers the menu for the frames before the
		// level switch finishes.
		if(isLoading) {
			AudioListener.pause = true;
			ShowLoading();
		}
		
		if(help)
		{    
					 
		    GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), HelpTexture);	
			// The OK texture is drawn first, and a styled button on the same rect is laid over it
			// to catch the click.
			GUI.DrawTexture(new Rect(0.4f*Screen.width,Screen.height*0.87f,Screen.width*0.15f,Screen.width*0.08f), OkButtonTexture);
			if(GUI.Button (new Rect(0.4f*Screen.width,Screen.height*0.87f,Screen.width*0.15f,Screen.width*0.08f),"",OkButtonStyle))
				{help = false;}
			
		}}
	}
	
	public void Update() {
	 // Runs every frame, so the pause state always follows VolumeOn, including any change MapMenu
	 // made during the previous OnGUI.
	 if(!GameControl.GetInstance().VolumeOn)
		AudioListener.pause = true;
	else
		AudioListener.pause = false;
		
	}
	
	public void MapMenu () {
        GUI.DrawTexture(TileRect.rect, TitleTex);
		// Forces full opacity so the buttons are drawn opaque even if a tint was left in
		// GUI.color.
		Color col = GUI.color;
		col.a = 1;
		GUI.color = col;
        // Child rects below are relative to the container's top-left corner and clipped to it.
        GUI.BeginGroup(LevelButton.rect);
        float width = LevelButton.rect.width;
        float height = LevelButton.rect.height;

		// All rects are rebuilt on every OnGUI call. They are centred at 0.25w, 0.15 of the height
		// tall and 0.165 apart; with a 400-unit container each is 200x60 at y 0, 66, 132 and 198.
		PlayBtnRect = new LTRect(0.25f*width, 0, 0.5f*width, 0.15f * height);
		HelpBtnRect = new LTRect(0.25f*width, 0.495f*height, 0.5f*width, 0.15f * height);
		RateBtnRect = new LTRect(0.25f*width, 0.165f*height, 0.5f*width, 0.15f * height);
		MoreAppsBtnRect = new LTRect(0.25f*width, 0.33f*height, 0.5f*width, 0.15f * height);
		
		if(GUI.Button(PlayBtnRect.rect, "", PlayBtnStyle)) {
			isLoading = true;
			Application.LoadLevel(2);
		}
		
		if(GUI.Button(HelpBtnRect.rect, "", HelpButtonStyle))
			help = true;

		// Pushes the toggle into GameControl every frame, so the new value from a click below
		// takes effect on the next frame.
		if(sound)
		{
		SoundBtnStyle.normal.background = SoundOn as Texture2D;
		GameControl.GetInstance().VolumeOn = true;
		}
		else
		{
		SoundBtnStyle.normal.background = SoundOff as Texture2D;
		GameControl.GetInstance().VolumeOn = false;
		}
		
		// The sound toggle sits in the rate slot and flips sound on each click.
		if(GUI.Button(RateBtnRect.rect, "", SoundBtnStyle))
			if(sound)
				sound = false;
			else
				sound = true;
		
		if(GUI.Button(MoreAppsBtnRect.rect, "", MoreAppsStyle))
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample%20Games&hl=en");
			
        GUI.EndGroup();

    }
	/// <summary>
	/// Sets up the ad section with the display type first, then caches and loads the ad in that
	/// order.
	/// </summary>
	public void loadDisplayAd() {
		AdController.initAdWithSectionId("AD_SECTION_ID", AdController.TYPE_DISPLAY);
		AdController.loadAdToCache();
        AdController.loadAd();
	}
	
	
	public void ShowLoading () {
			GUI.DrawTexture(new Rect(0, 0, w, h), LoadingTex);
			MainGUI.fontSize = GameControl.GetFontSize(10);
			MainGUI.normal.textColor = Color.white;
			MainGUI.alignment = TextAnchor.MiddleCenter;
			// The label is centred: x = 0.5w - 0.25w = 0.25w with width 0.5w, and its 0.1w height
			// is centred on 0.5h.
			GUI.Label(new Rect(0.5f*w - 0.5f*w*0.5f, 0.5f*h - 0.1f*w*0.5f, 0.5f*w ,0.1f*w),"Loading...",MainGUI);
	}
}
