using UnityEngine;

public class RightArrow : MonoBehaviour {
    void OnMouseDown()
    {
        if (!PauseControl._instance.pause)
        {
            RightPlayerControl._instance.GetArrowDown(2, true);
        }
    }

    void OnMouseUp()
    {
        if (!PauseControl._instance.pause)
        {
            RightPlayerControl._instance.GetArrowDown(2, false);
        }
    }
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        
	}
}
