using UnityEngine;

/// <summary>
/// Only continues once the player has reached 7 points; it advances the enemy and then proceeds to
/// the next match.
/// </summary>
public class NextRound : MonoBehaviour {

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {


    }
    void OnMouseDown()
    {
        if (ScoreManager._instance.win1())
        {
           

            pref2._instance.enemyadd();
            BeiginButton._instance.WinGame1();
            Debug.Log("count win time");

        }
    }

}
