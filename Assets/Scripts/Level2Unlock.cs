using UnityEngine;

/// <summary>
/// Saves unlock progress when the car crosses this trigger; the key SavedLevel2 gets the value 2.
/// </summary>
public class Level2Unlock : MonoBehaviour {

    void OnTriggerEnter(Collider box)
    {
        if (box.gameObject.name == "L200-FBX")
        {
            // Not followed by PlayerPrefs.Save, so the value is written only when Unity next saves
            // preferences.
            PlayerPrefs.SetInt("SavedLevel2", 2);
        }
    }
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	}
}
