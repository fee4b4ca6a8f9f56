using UnityEngine;

/// <summary>
/// Only acts once the player has reached 7 points.
/// </summary>
public class MoreGame : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        
	}
    void OnMouseDown()
    {
        if (ScoreManager._instance.win1())
        {
            BeiginButton._instance.WinGame2();
            Debug.Log("change enemy");
            Debug.Log("count win time");
        }
    }
}
