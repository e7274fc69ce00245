/*
 * Shows a level-complete panel once the object named "L200-FBX" enters this trigger. Half a second
 * later the game freezes, a finish sound plays, and OnGUI draws NEXT and REPLAY. The Wait
 * coroutine sets the private finish flag that switches the panel on.
 */
using UnityEngine;
using System.Collections;

public class FCollder : MonoBehaviour {

    /// <summary>
    /// Build index that NEXT loads, set per scene in the inspector.
    /// </summary>
    public int level;
    private bool finish;
    public GUISkin newskin;

    public static bool levelCompleted;
    public AudioClip fsound;
    public AudioClip btnsound;

	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    void OnTriggerEnter(Collider box)
    {
        // Each entry by that object starts another delayed wait.
        if (box.gameObject.name == "L200-FBX")
        {
            executeWait();
        }
    }

    void executeWait()
    {
        Debug.Log("wait start");
        StartCoroutine(Wait(0.5f));
        Debug.Log("wait end");
    }

    IEnumerator Wait(float seconds)
    {
        Debug.Log("start waiting");
        // This counts scaled time, so if timeScale is already 0 the delay waits until time
        // resumes.
        yield return new WaitForSeconds(seconds);
        Time.timeScale = 0;
        finish = true;

        //sound effect
        audio.clip = fsound;
        audio.Play();
    }


    void OnGUI()
    {
        if (finish)
        {
            GUI.skin = newskin;
            Rect containerresult = new Rect(Screen.width / 2.4f - Screen.width / 4, Screen.height / 2.5f - Screen.height / 4, Screen.width / 1.5f, Screen.height / 1.5f);
            GUI.Box(containerresult, "");

            if (GUI.Button(new Rect(containerresult.x + (containerresult.width) - containerresult.width / 2.8f, containerresult.y + containerresult.height - containerresult.height / 3, containerresult.width / 4, containerresult.height / 8), "NEXT"))
            {
                audio.clip = btnsound;
                audio.Play();
                Application.LoadLevel(level);
                // Reset because timeScale outlives the scene load; otherwise the next scene would
                // stay frozen.
                Time.timeScale = 1;
            }

            if (GUI.Button(new Rect(containerresult.x + containerresult.width / 10, containerresult.y + containerresult.height - containerresult.height / 3, containerresult.width / 4, containerresult.height / 8),"REPLAY"))
            {
                audio.clip = btnsound;
                audio.Play();
                Application.LoadLevel(Application.loadedLevel);
                Time.timeScale = 1;
            }
       }
    }
}
