/*
 * Handles the hit button: when not paused and no swing is running, it plays the hit sound, then
 * either starts a swing on RightPlayerControl or, while serving, sets the serve input.
 */
using UnityEngine;

public class Hit : MonoBehaviour {
    public static Hit _instance;

    void Awake()
    {
        _instance = this;
    }

    public void HitSound()
    {
        if (MusicControl._instance.getSound)
            GetComponent<AudioSource>().Play();
    }

    void OnMouseDown()
    {
        if (!PauseControl._instance.pause && !RightPlayerControl._instance.getHitting)
        {
            HitSound();
            if (RightPlayerControl._instance.getServe == false)
            {
                // A ball above -1.6 gives an overhead swing (UpDownJudge true) and a lower one
                // gives a low swing; for example, height -1.0 is overhead.
                RightPlayerControl._instance.getHitting = true;
                // 接球
                if (BallMove.Instance.getheight() > -1.6f)
                {
                    RightPlayerControl._instance.getUpDownJudge = true;
                }
                else
                {
                    RightPlayerControl._instance.getUpDownJudge = false;
                    RightPlayerControl._instance.getHitting = true;
                }

            }
            else
            {
                // Index 3 is the serve input, which RightPlayerControl.Update takes and clears
                // while Serve is true.
                RightPlayerControl._instance.GetArrowDown(3, true);
            }
        }
    }

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
    }
}
