/*
 * Shows the equipped skin on the start screen. At Start it initializes the Skin on the same object
 * from the config entry at the saved current-skin index and starts the shake. It also turns off
 * selection so clicks do nothing.
 */
using UnityEngine;

public class StartSkinShow : MonoBehaviour
{
    public Skin skin;

	void Awake ()
    {
		
	}
	
	void Start ()
    {
        skin = GetComponent<Skin>();
        // The saved skin index is used directly as a list position in SkinConfig.Instance.Infos.
        var CurrentSkin = SkinConfig.Instance.Infos[PrefData.GetCurrentSkin()];
        skin.Init(CurrentSkin.SkinIndex, CurrentSkin.SkinPrice, CurrentSkin.SkinDes, CurrentSkin.BoughtWay, CurrentSkin.SkinKind, CurrentSkin.BodyElementCount);
        skin.DoShake();
        skin.canSelect = false;
    }
}
