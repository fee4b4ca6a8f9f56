/*
 * One store or preview tile for a snake skin. Init copies the configuration values, sets the name
 * and price text by purchase method, and reads the locked state from saved data. LoadSprite then
 * loads the head and body images from Resources under "Skin/Sprite/<index>/" and sizes and places
 * them by skin kind. A click forwards selection to GameUIManager. DoubleClick equips an unlocked
 * skin or starts the purchase path that matches BoughtWay, and PayResult unlocks and equips the
 * skin when payment succeeds. Shake animates the body parts one after another with looping DOTween
 * paths.
 */
using DG.Tweening;
using SnakeBalls;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Skin : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// 皮肤价格
    /// </summary>
    public int SkinPrice { get; private set; }
    /// <summary>
    /// 皮肤编号
    /// </summary>
    public string SkinIndex { get; private set; }
    /// <summary>
    /// 皮肤名
    /// </summary>
    public string SkinDes { get; private set; }
    /// <summary>
    /// 是否锁定
    /// </summary>
    public bool IsLocked { get; private set; }
    /// <summary>
    /// 购买方式
    /// </summary>
    public string BoughtWay { get; private set; }
    /// <summary>
    /// 皮肤种类
    /// </summary>
    public string SkinKind { get; private set; }
    /// <summary>
    /// 除去头部的身体的元素的数量
    /// </summary>
    public int BodyElementCount { get; private set; }


    /// <summary>
    /// 身体图片
    /// </summary>
    public Image[] Body;

    /// <summary>
    /// 皮肤名字文本
    /// </summary>
    public Text SkinNameText;
    /// <summary>
    /// 皮肤价钱（购买方式）文本
    /// </summary>
    public Text SkinPriceText;


    [Header("头比身体大的皮肤")]
    public Vector2[] BigHeadDelta;      //体积不同的时候的sizeDelta的值
    public Vector3[] HBdyPosition;      //体积不同的时候的localPosition值

    [Header("头跟身体一样大的皮肤")]
    public Vector2[] NormalHeadDelta;      //体积相同的时候的sizeDelta的值
    public Vector3[] NBdyPosition;      //体积相同的时候的localPosition值

    [Header("简单皮肤")]
    public Vector2 NormalSizeDelta;
    public Vector3 FirstPosition;
    public float BodySpacing;

    /// <summary>
    /// 是否可被点击
    /// </summary>
    public bool canSelect = true;
    /// <summary>
    /// 选中指示板
    /// </summary>
    public GameObject Board;
    /// <summary>
    /// 锁定指示板
    /// </summary>
    public GameObject LockImg;

    /// <summary>
    /// One looping tween per body image, filled by ShakeAnim. There are five slots, so Body may
    /// hold at most five images while shaking.
    /// </summary>
    public Tween[] T = new Tween[5];

    private void Start()
    {
    }

    /// <summary>
    /// 初始化皮肤数据
    /// </summary>
    /// <param name="SkinIndex">皮肤编号</param>
    /// <param name="SkinPrice">购买价格</param>
    /// <param name="SkinDes">皮肤名</param>
    /// <param name="BoughtWay">购买方式</param>
    /// <param name="SkinKind">皮肤类别</param>
    public void Init(string SkinIndex, int SkinPrice ,string SkinDes , string BoughtWay , string SkinKind , int ElementCount)
    {
        this.SkinIndex = SkinIndex;
        this.SkinPrice = SkinPrice;
        this.SkinDes = SkinDes;
        this.BoughtWay = BoughtWay;
        this.SkinKind = SkinKind;
        this.BodyElementCount = ElementCount;

        if (SkinNameText != null)
            SkinNameText.text = this.SkinDes;

        #region 设置皮肤是否已购买以及皮肤价格
        // Once the lock state is known, an unlocked skin gets "已解锁" in place of its price text.
        IsLocked = PrefData.IsLocked(this.SkinIndex);
        // An unknown BoughtWay leaves SkinPriceText as it was, which can carry old text into a
        // slot that ShowedList reuses.
        switch (this.BoughtWay)
        {
            case "coin":
                if (SkinPriceText != null)
                    SkinPriceText.text = "金币:" + SkinPrice;
                break;
            case "rmb":
                if (SkinPriceText != null)
                    SkinPriceText.text = "金额:" + SkinPrice + "元";
                break;
            case "first":
            case "gift":
            case "jhm":
                if (SkinPriceText != null)
                    SkinPriceText.text = SkinDes;
                break;
        }

        if (LockImg != null)
            LockImg.SetActive(IsLocked);
        if (!IsLocked)
            if (SkinPriceText != null)
                SkinPriceText.text = "已解锁";
        #endregion

        #region 根据开始时读入的种类不同加载皮肤
        LoadSprite();
        #endregion
    }

    /// <summary>
    /// 加载皮肤
    /// </summary>
    public void LoadSprite()
    {
        // The head sprite always goes into Body[0]. For kind "0" the loop loads it again into
        // every element, including element 0.
        Body[0].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/head");

        switch (SkinKind)
        {
            case "0":
                // Kind "0" stacks copies of the head at NormalSizeDelta, moving down by
                // BodySpacing each time. For example, a spacing of 30 puts element 2 at
                // FirstPosition.y - 60.
                for (int i = 0; i < Body.Length; i++)
                {
                    Body[i].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/head");
                    UpdateElement(Body[i], NormalSizeDelta, FirstPosition - new Vector3(0, BodySpacing * i, 0));
                }
                break;
            case "1":
                // This branch sets Body[1] through Body[4] directly, so it needs at least five
                // images. With one element type every body part uses "/0"; with two they alternate
                // "/0" and "/1". Any other count keeps the earlier body sprites.
                if (BodyElementCount == 1)
                    Body[4].sprite = Body[3].sprite = Body[2].sprite = Body[1].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/0");
                if (BodyElementCount == 2)
                {
                    Body[3].sprite = Body[1].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/0");
                    Body[4].sprite = Body[2].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/1");
                }

                // The head uses the first size entry and every body part shares the second.
                // Positions are set per element, so HBdyPosition needs an entry for each Body
                // image.
                UpdateElement(Body[0], BigHeadDelta[0], HBdyPosition[0]);
                for (int i = 1; i < Body.Length; i++)
                {
                    UpdateElement(Body[i], BigHeadDelta[1], HBdyPosition[i]);
                }
                break;
            case "2":
                if (BodyElementCount == 1)
                    Body[4].sprite = Body[3].sprite = Body[2].sprite = Body[1].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/0");
                if (BodyElementCount == 2)
                {
                    Body[3].sprite = Body[1].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/0");
                    Body[4].sprite = Body[2].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/1");
                }

                // Same layout as kind "1", but using the sizes and positions for a head the same
                // size as the body.
                UpdateElement(Body[0], NormalHeadDelta[0], NBdyPosition[0]);
                for (int i = 1; i < Body.Length; i++)
                {
                    UpdateElement(Body[i], NormalHeadDelta[1], NBdyPosition[i]);
                }
                break;
            case "3":
                // Kind "3" gives the last element an "/end" tail sprite. With two element types
                // the middle parts run "/0", "/1", "/0".
                Body[4].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/end");
                if (BodyElementCount == 1)
                    Body[3].sprite = Body[2].sprite = Body[1].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/0");
                if (BodyElementCount == 2)
                {
                    Body[1].sprite = Body[3].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/0");
                    Body[2].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/1");
                }

                UpdateElement(Body[0], BigHeadDelta[0], HBdyPosition[0]);
                for (int i = 1; i < Body.Length; i++)
                {
                    UpdateElement(Body[i], BigHeadDelta[1], HBdyPosition[i]);
                }
                break;
        }
    }

    /// <summary>
    /// 更改Rect属性
    /// </summary>
    /// <param name="img"></param>
    /// <param name="sizeDelta"></param>
    /// <param name="position"></param>
    public void UpdateElement(Image img , Vector2 sizeDelta, Vector3 position)
    {
        img.GetComponent<RectTransform>().sizeDelta = sizeDelta;
        img.transform.localPosition = position;
    }

    /// <summary>
    /// 被购买
    /// </summary>
    public void BeBought()
    {
        IsLocked = false;
        LockImg.SetActive(false);
        // IsLocked was just cleared, so the price text is hidden instead of showing the unlocked
        // label that Init uses.
        if (!IsLocked)
            if (SkinPriceText != null)
                SkinPriceText.gameObject.SetActive(false);
        // Buying also equips the skin. SkinIndex must parse as an integer, or int.Parse throws.
        PrefData.UpdateCurrentSkin(int.Parse(SkinIndex));
    }
    
    #region 发送信息 并且双击购买皮肤
    /// <summary>
    /// 点击事件  发送消息
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerClick(PointerEventData eventData)
    {
        if(canSelect)
            GameUIManager.Instance.OnItemSelect(this);
    }

    /// <summary>
    /// 双击购买皮肤
    /// </summary>
    public void DoubleClick()
    {
        if (IsLocked)
        {
            Debug.Log("skin is lock");
            // 判断是哪种购买方式
            switch (BoughtWay)
            {
                case "coin":
                    // With too few coins, the store shows a message and other screens offer an ad.
                    // With enough coins, GameUIManager receives this tile along with the
                    // confirmation text.
                    if (SkinPrice > PrefData.GetCoins())
                    {
                        if (PKListener.State == GameState.OnStore)
                        {
                            GameUIManager.Instance.PromitMsg("金币不足\n快去玩游戏获取金币吧");
                        }
                        else
                        {
                            GameUIManager.Instance.HintShowAd();
                        }
                    }
                    else {
                        GameUIManager.Instance.ConfirmBought("您确定购买" + SkinDes + "吗?", this);
                    }
                    break;
                case "rmb":
                    // The price is passed as a string with an empty third argument, and PayResult
                    // receives the outcome.
                    TJSDK.Instance.PayAndroid(SkinPrice.ToString(),SkinDes,string.Empty,PayResult);
                    break;
                case "first":
                    GameUIManager.Instance.PromitMsg("皮肤只能通过首充获得哟");
                    break;
                case "gift":
                    GameUIManager.Instance.PromitMsg("皮肤只能通过礼包购买哟");
                    break;
                case "jhm":
                    GameUIManager.Instance.PromitMsg("皮肤只能通过激活码兑换哟");
                    break;
                default:
                    break;
            }
        }
        else
        {
            PrefData.UpdateCurrentSkin(int.Parse(SkinIndex));
            GameUIManager.Instance.PromitMsg("更换皮肤为 : " + SkinDes);
        }
    }
    public void PayResult(bool result)
    {
        if (result)
        {
            // BeBought unlocks and equips the skin, and BoughtSkin then records ownership in saved
            // data.
            BeBought();
            PrefData.BoughtSkin(int.Parse(SkinIndex));
            // The first successful payment clears the FirstPay flag, also grants skins 13 and 7,
            // and hides the gift object.
            if (PrefData.IsFirstPay())
            {
                PlayerPrefs.SetString("FirstPay", "false");
                
               
                GameUIManager.Instance.PromitMsg("购买成功\n首次充值，获得首充皮肤");
                PrefData.BoughtSkin(13);
                PrefData.BoughtSkin(7);
                GameUIManager.Instance.GiftObj.SetActive(false);
            }
            else
            {
                GameUIManager.Instance.PromitMsg("购买成功");
            }
           
        }
        else
        {
            GameUIManager.Instance.PromitMsg("购买失败");
        }
    }
    #endregion



    #region 晃动皮肤
    public void DoShake()
    {
        StartCoroutine("Shake");
    }

    /// <summary>
    /// Each element starts 0.1 s after the one before it, so the shake runs from the head down the
    /// body.
    /// </summary>
    IEnumerator Shake()
    {
        for (int i = 0; i < Body.Length; i++)
        {
            yield return new WaitForSeconds(0.1f);
            ShakeAnim(i);
        }
    }

    private void ShakeAnim(int index)
    {
        Body[index].transform.DOKill();
        // The path moves x to 20, then -20, then back to 0 at the current y and z over 0.8 s, and
        // loops forever. DOKill first stops any tween on the same transform, so repeated shakes do
        // not stack.
        T[index] = Body[index].transform.DOLocalPath(new Vector3[]
        {
            new Vector3(20, Body[index].transform.localPosition.y , Body[index].transform.localPosition.z),
            new Vector3(-20, Body[index].transform.localPosition.y , Body[index].transform.localPosition.z),
            new Vector3(0, Body[index].transform.localPosition.y , Body[index].transform.localPosition.z)
        }, 0.8f, PathType.Linear, PathMode.Ignore, 10)
         .SetEase(Ease.Linear)
         .SetLoops(-1);
        T[index].Play();
    }

    public void StopShakeAnim()
    {
        // Stops any parts still waiting to start, pauses the loops, then moves each element's x to
        // 0 over 0.01 s. The paused tweens are killed by ShakeAnim on the next shake.
        StopCoroutine("Shake");
        for (int i = 0; i < Body.Length; i++)
        {
            if (T[i] != null) T[i].Pause();
        }
        for (int i = 0; i < Body.Length; i++)
        {
            Body[i].transform.DOLocalMoveX(0, 0.01F).SetEase(Ease.Linear);
        }
    }
    #endregion
}
