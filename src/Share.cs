using UnityEngine;

/// <summary>
/// Plays the tap sound, and only when sound is on.
/// </summary>
public class Share : MonoBehaviour {
    public static Share _instance;
   
    void Awake()
    {
        _instance = this;
    }

	void OnMouseDown()
    {
        HitSound();
    }
    public void HitSound()
    {
        if (MusicControl._instance.getSound)
            GetComponent<AudioSource>().Play();
    }

	// Use this for initialization
	void Start () {

    }
	
	// Update is called once per frame
	void Update () {
        

    }
}
