/*
 * Records which dressing items the player has picked, as static flags in eight groups: hair, sy,
 * xia, dr, xz, iso, outfit and sock. OnEnable resets every flag to a starting set in which
 * ishair5, isdr4, isxz4 and iso1 are true. Each press method plays the puton clip through
 * EffectMusicController, activates goodSprite and sets one flag true. No press method clears a
 * flag, so picks pile up until the next OnEnable.
 */
using UnityEngine;

public class goodsmanager : MonoBehaviour {

	/// <summary>
	/// Switched on by every press method and never switched off here, so it stays active after the
	/// first pick.
	/// </summary>
	public GameObject goodSprite;
	/// <summary>
	/// Played by every press method, so each pick gives the same sound.
	/// </summary>
	public AudioClip puton;
	/// <summary>
	/// Static, so the flags outlive this component being disabled and can be read from other
	/// classes without a reference. The number ending each name matches the press method that sets
	/// it.
	/// </summary>
	public static bool ishair1,ishair2,ishair3,ishair4,ishair5,ishair6,ishair7,ishair8;
	public static bool issy1,issy2,issy3,issy4,issy5,issy6,issy7,issy8;
	public static bool isxia1,isxia2,isxia3,isxia4,isxia5,isxia6,isxia7,isxia8;
	public static bool isdr1,isdr2,isdr3,isdr4,isdr5,isdr6,isdr7,isdr8;
	/// <summary>
	/// The xz group has nine flags, one more than the hair, sy, xia, dr and sock groups.
	/// </summary>
	public static bool isxz1,isxz2,isxz3,isxz4,isxz5,isxz6,isxz7,isxz8,isxz9;
	/// <summary>
	/// Set by pressor1 to pressor4, not by methods named after iso.
	/// </summary>
	public static bool iso1,iso2,iso3,iso4;
	/// <summary>
	/// Set by pressout1 to pressout6.
	/// </summary>
	public static bool isoutfit1,isoutfit2,isoutfit3,isoutfit4,isoutfit5,isoutfit6;
	public static bool issock1,issock2,issock3,issock4,issock5,issock6,issock7,issock8;
	/// <summary>
	/// Runs on every activation, not just the first, so disabling and re-enabling this object
	/// erases all earlier picks. A flag left out of this list would carry its old value over.
	/// </summary>
	void OnEnable () 
	{
		ishair1 = false;
		ishair2 = false;
		ishair3 = false;
		ishair4 = false;
		// The hair group starts with item 5 already flagged, so a later presshair5 sets a flag
		// that is already true.
		ishair5 = true;
		ishair6 = false;
		ishair7 = false;
		ishair8 = false;

		issy1 = false;
		issy2 = false;
		issy3 = false;
		issy4 = false;
		issy5 = false;
		issy6 = false;
		issy7 = false;
		issy8 = false;
		
		isxia1 = false;
		isxia2 = false;
		isxia3 = false;
		isxia4 = false;
		isxia5 = false;
		isxia6 = false;
		isxia7 = false;
		isxia8 = false;

		isdr1 = false;
		isdr2 = false;
		isdr3 = false;
		// Like ishair5, isdr4 starts true before any press.
		isdr4 = true;
		isdr5 = false;
		isdr6 = false;
		isdr7 = false;
		isdr8 = false;

		isxz1 = false;
		isxz2 = false;
		isxz3 = false;
		// isxz4 also starts true.
		isxz4 = true;
		isxz5 = false;
		isxz6 = false;
		isxz7 = false;
		isxz8 = false;
		isxz9 = false;

		// iso1 starts true, the only preset in this group.
		iso1 = true;
		iso2 = false;
		iso3 = false;
		iso4 = false;

		// The outfit and sock groups, like sy and xia, start with no flag set.
		isoutfit1 = false;
		isoutfit2 = false;
		isoutfit3 = false;
		isoutfit4 = false;
		isoutfit5 = false;
		isoutfit6 = false;

		issock1 = false;
		issock2 = false;
		issock3 = false;
		issock4 = false;
		issock5 = false;
		issock6 = false;
		issock7 = false;
		issock8 = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// Sets only its own flag and leaves the rest of the group alone, so flags in a group are not
	/// exclusive. After OnEnable and this call, both ishair5 and ishair1 are true.
	/// </summary>
	void presshair1()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		ishair1 = true;
	}

	void presshair2()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		ishair2 = true;
	}

	void presshair3()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		ishair3 = true;
	}

	void presshair4()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		ishair4 = true;
	}

	void presshair5()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		ishair5 = true;
	}

	void presshair6()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		ishair6 = true;
	}

	void presshair7()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		ishair7 = true;
	}

	void presshair8()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		ishair8 = true;
	}

	/// <summary>
	/// The sy methods repeat the same three steps, and presssy n sets issy n.
	/// </summary>
	void presssy1()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		issy1 = true;
	}
	void presssy2()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		issy2 = true;
	}
	void presssy3()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		issy3 = true;
	}
	void presssy4()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		issy4 = true;
	}
	void presssy5()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		issy5 = true;
	}
	void presssy6()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		issy6 = true;
	}
	void presssy7()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		issy7 = true;
	}
	void presssy8()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		issy8 = true;
	}

	/// <summary>
	/// The xia group follows the same pattern: sound, show goodSprite, set isxia n.
	/// </summary>
	void pressxia1()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		isxia1 = true;
	}
	void pressxia2()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		isxia2 = true;
	}
	void pressxia3()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		isxia3 = true;
	}
	void pressxia4()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		isxia4 = true;
	}
	void pressxia5()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		isxia5 = true;
	}
	void pressxia6()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		isxia6 = true;
	}
	void pressxia7()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		isxia7 = true;
	}
	void pressxia8()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		isxia8 = true;
	}

	void pressdr1()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		isdr1 = true;
	}
	void pressdr2()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		isdr2 = true;
	}
	void pressdr3()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		isdr3 = true;
	}
	/// <summary>
	/// pressdr4 only re-sets isdr4, which OnEnable already made true, though it still plays the
	/// clip.
	/// </summary>
	void pressdr4()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		isdr4 = true;
	}
	void pressdr5()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		isdr5 = true;
	}
	void pressdr6()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		isdr6 = true;
	}
	void pressdr7()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		isdr7 = true;
	}
	void pressdr8()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		isdr8 = true;
	}

	/// <summary>
	/// In the xz group, pressxz1 to pressxz9 each set the flag with the same number.
	/// </summary>
	void pressxz1()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		isxz1 = true;
	}
	void pressxz2()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		isxz2 = true;
	}
	void pressxz3()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		isxz3 = true;
	}
	void pressxz4()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		isxz4 = true;
	}
	void pressxz5()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		isxz5 = true;
	}
	void pressxz6()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		isxz6 = true;
	}
	void pressxz7()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		isxz7 = true;
	}
	void pressxz8()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		isxz8 = true;
	}
	void pressxz9()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		isxz9 = true;
	}

	/// <summary>
	/// pressor n sets iso n, and pressor1 repeats the preset from OnEnable.
	/// </summary>
	void pressor1()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		iso1 = true;
	}
	void pressor2()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		iso2 = true;
	}
	void pressor3()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		iso3 = true;
	}
	void pressor4()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		iso4 = true;
	}

	/// <summary>
	/// pressout n sets isoutfit n, and none of this group is preset.
	/// </summary>
	void pressout1()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		isoutfit1 = true;
	}
	void pressout2()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		isoutfit2 = true;
	}
	void pressout3()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		isoutfit3 = true;
	}
	void pressout4()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		isoutfit4 = true;
	}
	void pressout5()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		isoutfit5 = true;
	}
	void pressout6()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		isoutfit6 = true;
	}

	/// <summary>
	/// In the last group, presssock n sets issock n.
	/// </summary>
	void presssock1()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		issock1 = true;
	}
	void presssock2()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		issock2 = true;
	}
	void presssock3()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		issock3 = true;
	}
	void presssock4()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		issock4 = true;
	}
	void presssock5()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		issock5 = true;
	}
	void presssock6()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		issock6 = true;
	}
	void presssock7()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		issock7 = true;
	}
	/// <summary>
	/// Calling a press method again changes no flag but still plays the clip and re-activates
	/// goodSprite.
	/// </summary>
	void presssock8()
	{
		EffectMusicController.Instance.Play(puton);
		goodSprite.SetActive(true);
		issock8 = true;
	}
}
