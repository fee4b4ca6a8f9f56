using UnityEngine;

namespace SnakeBalls
{
    // The TCS UI's hub: toasts and yes/no hints through PromitView, buying a skin, and the store's selection.
    public class GameUIManager : MonoBehaviour
    {
        public static GameUIManager Instance;

        public GameObject GiftObj;
        public PromitView promitView;

        Skin selected;

        void Awake()
        {
            Instance = this;
        }

        // A hidden list's selection is forgotten, so reopening it is a first select.
        void Update()
        {
            if (selected != null && !selected.gameObject.activeInHierarchy)
                selected = null;
        }

        public void PromitMsg(string msg)
        {
            promitView.Toast(msg);
        }

        public void ConfirmBought(string msg, Skin skin)
        {
            promitView.Hint(msg, () =>
            {
                PrefData.AddCoins(-skin.SkinPrice);
                PrefData.BoughtSkin(int.Parse(skin.SkinIndex));
                skin.BeBought();
            }, () => { }, "确定", "取消");
        }

        public void HintShowAd()
        {
            promitView.Hint("金币不足\n观看广告获取金币吗?", () => TJSDK.Instance.ShowInsert(null), () => { }, "确定", "取消");
        }

        // A second select of the selected skin is its double click.
        public void OnItemSelect(Skin skin)
        {
            if (skin == selected)
            {
                skin.DoubleClick();
                return;
            }
            selected = skin;
            foreach (var s in skin.transform.parent.GetComponentsInChildren<Skin>(true))
                s.Board.SetActive(s == skin);
        }
    }
}
