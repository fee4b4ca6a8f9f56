/*
 * Static publish point for the game start and game over events; listeners subscribe in OnEnable,
 * and this component's Start raises the first GameStart.
 */
using UnityEngine;

public class GameEventManager : MonoBehaviour {

    public delegate void GameEvent();
    public static event GameEvent GameStart;
    public static event GameEvent GameOver;

    public static void TriggerGameStart()
    {
        // The null check skips raising the event when nobody has subscribed.
        if (GameStart != null)
            GameStart();
    }
    public static void TriggerGameOver()
    {
        if (GameOver != null)
            GameOver();
    }
	void Start () {
        TriggerGameStart();
	}
	
}
