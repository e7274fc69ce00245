using UnityEngine;

/// <summary>
/// Saves a flag when the car crosses this trigger; the stored value is 1 under key SavedLevel1.
/// </summary>
public class Level1Unlock : MonoBehaviour {

    void OnTriggerEnter(Collider box)
    {
        if (box.gameObject.name == "L200-FBX")
        {
            // Not followed by PlayerPrefs.Save, so the value is written only when Unity next saves
            // preferences.
            PlayerPrefs.SetInt("SavedLevel1", 1);
        }
    }
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
