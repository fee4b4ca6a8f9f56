/*
 * Plays a short flash on a full-screen renderer. fadeback records the start time and enables a box
 * collider, and Update drives the material alpha from the time elapsed since then. Once the 0.5 s
 * run ends, alpha is held at 0 and the collider is turned off. All timing uses
 * Time.timeSinceLevelLoad.
 */
using UnityEngine;

public class Fade : MonoBehaviour {
    public static Fade _instance;
    bool change;
    float changetime;

    // 渐变时候挡住后面的
    BoxCollider Coli;

    Renderer fadeRenderer;

    // Use this for initialization
    void Awake()
    {
        _instance = this;
    }

    void Start () {
        fadeRenderer = GetComponent<Renderer>();
        // Any value works while change is false; it only matters once fadeback sets a real start
        // time.
        changetime = -10f;
        change = false;

        Coli = gameObject.GetComponent<BoxCollider>();
        Coli.enabled = false;
    }

    public void fadeback()
    {

        
        change = true;
        // The collider is on only during the flash, where it blocks clicks on what lies behind it.
        Coli.enabled = true;
        changetime = Time.timeSinceLevelLoad;
        
    }
    // Update is called once per frame
    void Update () {
        if (change == true)
        {
            Color color = fadeRenderer.material.color;
            // Alpha ramps 0 to 1 over 0.2 s, holds at 1 until 0.3 s, then falls from 1 to 0 by
            // 0.5 s; for example, at 0.1 s alpha is 0.5.
            if (Time.timeSinceLevelLoad - changetime < 0.2 && Time.timeSinceLevelLoad - changetime > 0)
            {
                color.a = 5 * (Time.timeSinceLevelLoad - changetime);
            }
            if (Time.timeSinceLevelLoad - changetime < 0.3 && Time.timeSinceLevelLoad - changetime >= 0.2)
            {
                color.a = 1;
            }
            if (Time.timeSinceLevelLoad - changetime < 0.5 && Time.timeSinceLevelLoad - changetime >= 0.3)
            {
                // Falling edge: at 0.4 s, alpha is 5 * (0.5 - 0.4) = 0.5.
                color.a =5*(changetime + 0.5f - Time.timeSinceLevelLoad);
            }
            if (Time.timeSinceLevelLoad- changetime >= 0.5f)
            {
                // Clearing change here lets the block below zero the alpha and disable the
                // collider in this same frame.
                change = false;
            }
            fadeRenderer.material.color = color;
        }
        // Runs on every idle frame, so alpha is forced back to 0 for as long as no flash is
        // active.
        if (change == false)
        { 
            Color color = fadeRenderer.material.color;
            color.a = 0;
            fadeRenderer.material.color = color;

            if (Coli.enabled == true)
            {
                Coli.enabled = false;
            }
        }
    }
}
