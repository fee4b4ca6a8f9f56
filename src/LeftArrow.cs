using UnityEngine;

/// <summary>
/// Slot 0 moves the player backward; release clears it so movement stops.
/// </summary>
public class LeftArrow : MonoBehaviour {
    void OnMouseDown()
    {
        if (!PauseControl._instance.pause)
        {
            RightPlayerControl._instance.GetArrowDown(0, true);
        }
    }

    void OnMouseUp()
    {
        if (!PauseControl._instance.pause)
        {
            RightPlayerControl._instance.GetArrowDown(0, false);
        }
    }
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        
	}
}
