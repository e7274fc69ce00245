using UnityEngine;

/// <summary>
/// Main menu: draws the buttons, the help screen and the quit dialog with immediate-mode GUI and
/// applies the stored sound setting.
/// </summary>
public class Menu : MonoBehaviour
{

    public GUISkin mySkin;
    public Texture helpScreen;
    public static bool help_window = false;
    public static bool isQuit;
    /// <summary>
    /// Read once in Start, so a resolution or orientation change after that leaves the layout sized
    /// for the old screen.
    /// </summary>
    float SW,//to set the menu to be Scaled according t otthe screen's resolution
          SH;

    public Texture texQuit;//textures are created in different sizes for different resolution so as to produce a crystal clear view.
    public Texture titleTxt;
    public GameObject AudioListenerObj;

	void Start () 
    {
        SW = Screen.width;
        SH = Screen.height;
        AdsManager.ShowBanner();//Banner ad being called
        AdsManager.ShowAdmobInterstitial();//video ad being called
        help_window = false;
 
        // Any stored value other than "False", including a missing key, is written back as "True",
        // so the key always holds one of the two strings afterwards.
        if (PlayerPrefs.GetString("SoundOn") == "False")
        {
            PlayerPrefs.SetString("SoundOn","False");
            PlayerPrefs.Save();
        }
        else
        {
            PlayerPrefs.SetString("SoundOn", "True");
            PlayerPrefs.Save();
        }
	}

	void Update ()
    {
        // Escape closes help and clears the quit dialog; if help is closed it toggles the quit
        // dialog instead.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (help_window)
            {
                help_window = false;
                isQuit = false;
            }
            else 
            {
                isQuit = !isQuit;
            }
        }

        // Checked every frame so that a toggle in OnGUI takes effect on the next Update.
        if (PlayerPrefs.GetString("SoundOn") == "True")//being used for sound On and Off, done by using this if statement
        {
            AudioListenerObj.SetActive(true);
        }
        if (PlayerPrefs.GetString("SoundOn") == "False")
        {
            AudioListenerObj.SetActive(false);
        }
	}

    void OnGUI()
    {
        GUI.skin = mySkin;//being used from the unity editor

        // Main buttons are drawn only while neither help nor quit is open, so they cannot be
        // clicked behind those overlays.
        if (!help_window && !isQuit)
        {
            //following textures( buttons) are being accessed from custom stylings
            GUI.DrawTexture(new Rect(SW *0.02f, SH *0.0f, SW * 0.55f, SH * 0.3f), titleTxt);

            // customStyles indexes must match the skin set in the editor; a shorter array throws
            // here.
            if (GUI.Button(new Rect(SW * 0.75f, SH * 0.15f, SW * 0.2f, SH * 0.125f), "", mySkin.customStyles[1]))
            {
                Application.LoadLevel("CarRacing");                                //to  load the Game level
            }

            if(GUI.Button(new Rect(SW * 0.75f, SH * 0.3f, SW *  0.2f, SH * 0.125f), "", mySkin.customStyles[10]))
            {
                SocialNetworks.ShareURL("Title:Trafic Float Expert", "https://play.google.com/store/apps/developer?id=TelriVex");
            }

            // One toggle slot whose style swaps with the sound state; a click writes the opposite
            // string and saves at once.
            if(PlayerPrefs.GetString("SoundOn") == "True")//custom button style, audio toggle effect
            {
                if (GUI.Button(new Rect(SW * 0.75f, SH * 0.45f, SW * 0.2f, SH * 0.125f), "", mySkin.customStyles[2]))
                {
                    PlayerPrefs.SetString("SoundOn","False");
                    PlayerPrefs.Save();
                }
            }
            else 
                if (GUI.Button(new Rect(SW * 0.75f, SH *0.45f, SW * 0.2f, SH * 0.125f), "", mySkin.customStyles[9]))
                {
                    PlayerPrefs.SetString("SoundOn", "True");
                    PlayerPrefs.Save();
                }


            if (GUI.Button(new Rect(SW * 0.75f, SH * 0.6f, SW * 0.2f, SH * 0.125f), "", mySkin.customStyles[3]))
            {
                Application.OpenURL("https://play.google.com/store/apps/developer?id=TelriVex");//to be directed from the game to the app store, to access the developer's other games
            }

            if (GUI.Button(new Rect(SW * 0.75f, SH * 0.74f, SW * 0.2f, SH * 0.125f), "", mySkin.customStyles[4]))
            {
                help_window = true;//to call help window experience
                print("Helper is here");
            }
        }

        // Drawn in every state but the quit dialog, whose Yes button it would cover, and only when
        // it is not clicked does the help or quit overlay run below, so a click on it skips the
        // overlay for that GUI event.
        if (!isQuit && GUI.Button(new Rect(SW * 0.2f, SH * 0.305f, SW * 0.2f, SH * 0.350f), "", mySkin.customStyles[0]))
        {
            //this hidden button is being used so the the Car land be rotated in a specific way ,anyways it empty
        }
        else
        {
            if (help_window)
           {   //help window being called
               GUI.DrawTexture(new Rect(SW * 0.000f, SH * 0.000f, SW * 0.996f, SH * 0.996f), helpScreen);
               if (GUI.Button(new Rect(SW * 0.450f, SH * 0.555f, SW * 0.15f, SH * 0.12f), "", mySkin.customStyles[8]))
               {
                   help_window = false;
               }
           }
            //quitting game window is being called
           else if(isQuit)
            {
                GUI.DrawTexture(new Rect(SW * 0.06f, SH * 0.30f, SW * 0.9f, SH * 0.65f), texQuit);

                // Width here uses SH rather than SW, so the button width follows screen height.
                if (GUI.Button(new Rect(SW * 0.26f, SH * 0.30f + SH * 0.28f, SH * 0.28f, SH * 0.15f), "", mySkin.customStyles[6]))
                {
                    Application.Quit();
                }

                if (GUI.Button(new Rect(SW * 0.26f + SW * 0.335f, SH * 0.30f + SH * 0.28f, SH * 0.25f, SH * 0.13f), "", mySkin.customStyles[7]))
                {
                    isQuit = false;
                }
            }
        }
     }

}
