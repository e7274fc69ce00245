/*
 * Ends the run when this body hits an object named "Cube". Two seconds later the game freezes
 * through timeScale 0 and a Replay/Menu panel appears. OnCollisionEnter starts the Wait coroutine,
 * which sets the fall flag that OnGUI reads.
 */
using UnityEngine;
using System.Collections;

public class Collder : MonoBehaviour {

    public bool fall;
    public GUISkin newskin;
    public AudioClip btnsound;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnCollisionEnter(Collision box)
    {
        if (box.gameObject.name == "Cube")
        {
            executeWait();
            Debug.Log("Game Over");
        }
    }

    void executeWait()
    {
        Debug.Log("wait start");
        // StartCoroutine returns at the first yield, so "wait end" logs before the delay ends, and
        // each hit starts another coroutine.
        StartCoroutine(Wait(2.0f));
        Debug.Log("wait end");
    }

    IEnumerator Wait(float seconds)
    {
        Debug.Log("start waiting");
        // WaitForSeconds counts scaled time, so if timeScale is already 0 the wait does not finish
        // until time resumes.
        yield return new WaitForSeconds(seconds);
        Time.timeScale = 0;
        fall = true;
        Debug.Log("waiting");
    }

    void OnGUI()
    {
        if (fall)
        {
            GUI.skin = newskin;
            Rect containerresult = new Rect(Screen.width / 2.4f - Screen.width / 4, Screen.height / 2.5f - Screen.height / 4, Screen.width / 1.5f, Screen.height / 1.5f);
            GUI.Box(containerresult, "");

            if (GUI.Button(new Rect(containerresult.x + (containerresult.width) - containerresult.width / 2.5f, containerresult.y + containerresult.height - containerresult.height / 3, containerresult.width / 4, containerresult.height / 8), "Replay"))
            {
                audio.clip = btnsound;
                audio.Play();
                Application.LoadLevel(Application.loadedLevel);
                // timeScale outlives the scene load, so without this reset the loaded scene would
                // start frozen.
                Time.timeScale = 1;
            }

            if (GUI.Button(new Rect(containerresult.x + containerresult.width / 6, containerresult.y + containerresult.height - containerresult.height / 3, containerresult.width / 4, containerresult.height / 8), "Menu"))
            {
                audio.clip = btnsound;
                audio.Play();
                Application.LoadLevel(0);
                Time.timeScale = 1;
            }
        }
    }
}
