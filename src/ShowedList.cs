/*
 * Fills the skin store with ten skins: the current skin plus nine distinct random indices, chosen
 * once and reused on every later Show. RandomShow walks the configured skins in order and
 * initializes the next Skin slot whenever an index is in the chosen set. It moves the current
 * skin's slot to the first sibling position. While the list is enabled the game state is OnStore,
 * and the first child skin is selected.
 */
using SnakeBalls;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShowedList : MonoBehaviour
{
    /// <summary>
    /// 皮肤子物体
    /// </summary>
    public GameObject ItemObj;

    public Skin[] skins;

    List<int> RandomIndexs = new List<int>();

    public void Show()
    {
        if(RandomIndexs.Count == 0)
        {
            RandomIndexs.Add(PrefData.GetCurrentSkin());
            while (RandomIndexs.Count < 10)
            {
                var isRepeat = false;
                // The upper bound of an integer Random.Range is exclusive, so candidates run from
                // 1 to 30. Repeats are dropped and drawn again until ten distinct indices exist.
                var RandomIndex = Random.Range(1, 31);
                for (int i = 0; i < RandomIndexs.Count; i++)
                {
                    if (RandomIndex == RandomIndexs[i])
                    {
                        isRepeat = true;
                        break;
                    }
                }
                
                if (!isRepeat)
                {
                    RandomIndexs.Add(RandomIndex);
                }
            }
        }

        RandomShow();
    }

    private void OnEnable()
    {
        PKListener.State = GameState.OnStore;
        // Selects whichever Skin is first in the hierarchy when the list is enabled, so at least
        // one Skin child must be found.
        GameUIManager.Instance.OnItemSelect(GetComponentsInChildren<Skin>()[0]);
    }

    private void OnDisable() { PKListener.State = GameState.OnStart; }

    /// <summary>
    /// 随机显示皮肤列表中的10个皮肤
    /// </summary>
    public void RandomShow()
    {
        var childCount = 0;
        for (var i = 0; i < SkinConfig.Instance.Infos.Count; i++)
        {
            for (var j = 0; j < RandomIndexs.Count; j++)
            {
                
                // Slots are filled in config order, not pick order. For example, picks {5, 2, 17}
                // put config 2 in skins[0], 5 in skins[1] and 17 in skins[2]. skins needs one slot
                // for each chosen index found in the config.
                if (i == RandomIndexs[j])
                {
                    if (i == PrefData.GetCurrentSkin())
                    {
                        // Moving the transform changes only the on-screen order. childCount still
                        // indexes the array, so the array order and the visual order can differ.
                        skins[childCount].transform.SetAsFirstSibling();
                    }
                    skins[childCount].Init(SkinConfig.Instance.Infos[i].SkinIndex, SkinConfig.Instance.Infos[i].SkinPrice, SkinConfig.Instance.Infos[i].SkinDes, SkinConfig.Instance.Infos[i].BoughtWay, SkinConfig.Instance.Infos[i].SkinKind, SkinConfig.Instance.Infos[i].BodyElementCount);
                    
                    childCount++;
                }
            }
        }
    }
}
