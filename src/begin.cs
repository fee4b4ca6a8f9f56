using UnityEngine;
using System.Collections;

/// <summary>
/// Start screen: hides the dressing scene while shown and fades a black cover in and out before
/// revealing it.
/// </summary>
public class begin : MonoBehaviour 
{

	public static begin _instance;
	public GameObject goodSprites;
	public GameObject Gamemanager;
	public GameObject blackbg;
	public GameObject startbtn;
	public GameObject startbtnpic;
	public GameObject star;
	
	public bool isGame = false;
	public GameObject buttonGo;
	
	
	// Use this for initialization
	void Awake ()
	{
		_instance = this;	
		TJSingleton<TJSDK>.Instance.Setup();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The scale is forced back every frame, which undoes any scale change other code makes to
		// the start button.
		startbtn.transform.localScale = new Vector3 (1f,1f,2f);
		star.transform.Rotate(0,0,-2);
	}

	void OnEnable()
	{
		goodSprites.SetActive(false);
		Gamemanager.SetActive(false);
		isGame = true;
		// After a replay the fade is skipped and the dressing scene opens on the next frame, as this
		// object cannot be deactivated while it is being activated.
		if(showmanager.replaypressed)
		{
			StartCoroutine("startfun1");
		}
	}
	
	void Start () 
	{
	}
	
	public void startfunc() 
	{
		ChangeBlackbord();	
	}

	IEnumerator startfun1()
	{
		yield return null;

		goodSprites.SetActive(true);
		Gamemanager.SetActive(true);
		gameObject.SetActive(false);
		buttonGo.SetActive(false);
		isGame =true;
	}

	
	void ChangeBlackbord()
	{
		blackbg.SetActive(true);
		// Fades the black cover from clear to opaque over half a second through OnUpdateTween.
		iTween.ValueTo ( blackbg, iTween.Hash("from", 0, "to", 1, "time", 0.5f,"onupdate", "OnUpdateTween", "onupdatetarget",this.gameObject) );
		StartCoroutine("ChangeBack");
		Debug.Log("zhixin");
		isGame = true;
	}
	
	/// <summary>
	/// The fade-out is started after 0.08 seconds, yet the objects switch after a further 0.1
	/// seconds, about 0.18 seconds in all, well before either 0.5 second fade ends.
	/// </summary>
	IEnumerator ChangeBack()
	{
		startbtnpic.GetComponent<tk2dSlicedSprite>().SetSprite("xs_ks");
		yield return new WaitForSeconds(0.08f);
		iTween.ValueTo ( blackbg, iTween.Hash("from", 1, "to", 0, "time", 0.5f,"onupdate", "OnUpdateTween", "onupdatetarget",this.gameObject) );
		yield return new WaitForSeconds(0.1f);
		// Deactivating this object stops its coroutines, so this must stay the last step that
		// relies on them.
		gameObject.SetActive(false);
		blackbg.SetActive(false);
		goodSprites.SetActive(true);
		Gamemanager.SetActive(true);
		
	}
	
	
	/// <summary>
	/// Only the alpha changes; the cover keeps its own tint.
	/// </summary>
	void OnUpdateTween(float value)
	{
		tk2dBaseSprite item_sp  = blackbg.GetComponent<tk2dBaseSprite>();
		item_sp.color = new Color (item_sp.color.r,item_sp.color.g,item_sp.color.b,value);
		
	}
	
	/// <summary>
	/// Returns to the start screen and first clears the replay flag, so the OnEnable of this
	/// activation shows the start screen rather than skipping to the game.
	/// </summary>
	public void HideView()
	{
		showmanager.replaypressed = false;
		goodSprites.SetActive(false);
		Gamemanager.SetActive(false);
		gameObject.SetActive(true);
		buttonGo.SetActive(true);
		StartCoroutine(ButtonControllerNuan._instance.ChangeCheck2());
		isGame = false;
	}

}
