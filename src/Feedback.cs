using UnityEngine;

public class Feedback : MonoBehaviour {
    /// <summary>
    /// Condition 4 is the in-match state used elsewhere; in any other state this only plays the tap
    /// sound, and during a match it saves prefs and quits.
    /// </summary>
    void OnMouseDown()
    {
        if (BeiginButton._instance.condition != 4)
            Share._instance.HitSound();
        else 
        {
            Debug.Log("Quit");
            PlayerPrefs.Save();
            Application.Quit();
        }
    }


	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

    }
}
