/*
 * Runs a four-slot shop panel: two level unlocks and two revive packs. A click first checks
 * whether the slot's effect is already in place. If not, it records the slot in the static
 * buyIndex and starts an SDK payment, whose static callback reports success or failure. On success
 * the purchase flag goes to PlayerPrefs, the slot is redrawn as bought, and the unlock or revive
 * count is raised through UISceneMgr. Because the callback is static, it reaches the panel only
 * through the static instance set in Awake.
 */
using UnityEngine;
using System.Collections;

public class ShopMgr : MonoBehaviour {

    public Transform shopPanel;
    public tk2dUIItem backBtn;
    public tk2dUIItem[] shopItems;

    /// <summary>
    /// Names and prices are parallel arrays indexed by slot 0 to 3, matching shopItems; shopNum is
    /// sent to the payment call as a string.
    /// </summary>
    private string[] shopNames = new string[] {"解锁第二关","解锁第三关","10次复活","无限复活" };
	private int[] shopNum = {1,2,3,6};
	/// <summary>
	/// One purchase flag per slot, loaded from the PlayerPrefs keys hasBuy0 to hasBuy3.
	/// </summary>
	private bool[] hasBuys = new bool[4];

    private tk2dSprite[] unitSprites = new tk2dSprite[4];
    private TextMesh[] priceTexts = new TextMesh[4];

    public tk2dSprite buyResultSprite;
    public Transform buyResultPanel;
    public tk2dUIItem buyResultConfirmBtn;
    public TextMesh ReviveTimesText;

    /// <summary>
    /// Slot whose payment is pending; PayCall sets it, BuySuccess reads it, and it returns to -1
    /// after the callback.
    /// </summary>
    private static int buyIndex = -1;

    public static ShopMgr instance;
    public GameObject mask;
    // Use this for initialization
    void Awake() {
        instance = this;
        InitBtn();
    }

	//界面初始化
    private void InitBtn() {
        // The loop runs over four slots, so shopItems needs at least four entries, each with
        // children named Unit and NumText.
        for (int a = 0; a < hasBuys.Length;a++ ) {
            hasBuys[a] = PlayerPrefs.GetInt("hasBuy" + a, 0) ==1;
            unitSprites[a] = shopItems[a].transform.Find("Unit").GetComponent<tk2dSprite>();
            priceTexts[a] = shopItems[a].transform.Find("NumText").GetComponent<TextMesh>();
        }
        // A slot is drawn as bought only when its effect is in place and its stored flag is set.
        // With unLockNum 3 and hasBuy1 = 1, slot 1 is marked.
        if(GlobalData.unLockNum >=2)
        {
            CheckBuy(0);
        }
        if(GlobalData.unLockNum>=3)
        {
            CheckBuy(1);
        }
        if(GlobalData.reviveTimes>=10)
        {
            CheckBuy(2);
        }
        if(GlobalData.reviveTimes>=999)
        {
            CheckBuy(3);
        }
    }

    /// <summary>
    /// Handlers are added here and removed in OnDisable, so re-enabling never subscribes them
    /// twice.
    /// </summary>
    void OnEnable() {
        for(int a=0;a<shopItems.Length;a++)
        {
            shopItems[a].OnClickUIItem += ShopItemsBtnClick;
        }
        backBtn.OnClick += ClosePanel;
        buyResultConfirmBtn.OnClick += CloseBuyResultPanel;
    }
    void OnDisable() {
        // Refreshes the revive counter when the shop closes; counts above 900, such as the
        // int.MaxValue from slot 3, show a fixed label instead of a number.
        if (ReviveTimesText != null)
        {
            if (GlobalData.reviveTimes > 900)
            {
                ReviveTimesText.text = "无限";
            }
            else
            {
                ReviveTimesText.text = GlobalData.reviveTimes.ToString();
            }
        }

        for (int a = 0; a < shopItems.Length ; a++)
        {
            shopItems[a].OnClickUIItem -= ShopItemsBtnClick;
        }
        backBtn.OnClick -= ClosePanel;
        buyResultConfirmBtn.OnClick -= CloseBuyResultPanel;
    }

	//检查是否已经购买
    private void CheckBuy(int index) {
        if(hasBuys[index])
        {
            unitSprites[index].SetSprite("HasBuy");
            Util.SetLocalX(unitSprites[index].transform,0f);
            priceTexts[index].text = string.Empty;
        }
    }

    private void ShopItemsBtnClick(tk2dUIItem btn) {
        // A slot is refused once its effect is reached, so after slot 3 is bought (int.MaxValue ≥
        // 999), later clicks only log.
        if (btn == shopItems[0])
        {
            if (GlobalData.unLockNum >= 2)
            {
                Debug.Log("level 2 has unlocked!");
            }else
            {
                PayCall(0,shopNum[0],shopNames[0]);
            }
        }
        else if (btn == shopItems[1])
        {
            if (GlobalData.unLockNum >= 3)
            {
                Debug.Log("level 3 has unlocked!");
            }
            else
            {
                PayCall(1,shopNum[1],shopNames[1]);
            }
        }
        else if (btn == shopItems[2])
        {
            if (GlobalData.reviveTimes >= 10)
            {
                Debug.Log("reviveTimes has been reach 10!");
            }
            else
            {
                PayCall(2, shopNum[2], shopNames[2]);
            }
        }
        else if(btn == shopItems[3])
        {
            if (GlobalData.reviveTimes >= 999)
            {
                Debug.Log("reviveTimes has been reach 999!");
            }
            else
            {
                PayCall(3, shopNum[3], shopNames[3]);
            }
        }
    }

	//支付
    public void PayCall(int index,int num,string info) {
        // Stored before paying because the static callback has no other way to know which slot was
        // bought.
        buyIndex = index;
        Debug.Log("quasator pay");
        BuyPay(num, info);
    }

    //最终调用的支付
    private static void BuyPay(int num, string info)
    {
        // The SDK's boolean result becomes the code PayCallBack expects: true gives 0, false gives
        // 1.
        TJSDK.Instance.PayAndroid(num.ToString(), info, string.Empty, paid => PayCallBack(paid ? 0 : 1));
    }

    //测试用
    IEnumerator WaitFor()
    {
        yield return new WaitForSeconds(Random.Range(2, 8));

       // Replies with 0 or 1 after 2 to 7 whole seconds, since the int Random.Range excludes its
       // upper bound.
       PayCallBack(Random.Range(0,2));
    }

	//支付回调
    public static void PayCallBack(int result) {
        // Codes 1 and -1 both count as failure; any other code is ignored and leaves buyIndex set.
        if (result == 0 )
        {
            BuySuccess();
        }
        else if(result == 1)
        {
            BuyFail();
        }
        else if (result == -1)
        {
            BuyFail();
        }
    }

    public  void ShowPanel() {
        shopPanel.gameObject.SetActive(true);
    }
    private void ClosePanel() {
        shopPanel.gameObject.SetActive(false);
    }

    private static void BuySuccess()
    {
        // Written even when no panel exists, so InitBtn shows the slot as bought on the next load.
        PlayerPrefs.SetInt("hasBuy" + buyIndex,1);
        if (instance != null)
        {
            instance.mask.SetActive(false);
			instance.buyResultPanel.gameObject.SetActive(true);
			instance.buyResultSprite.SetSprite("BuySuccess");
			instance.buyResultConfirmBtn.enabled = true;
            instance.buyResultConfirmBtn.GetComponent<tk2dSlicedSprite>().SetSprite("btn2");

            instance.unitSprites[buyIndex].SetSprite("HasBuy");
            Util.SetLocalX(instance.unitSprites[buyIndex].transform, 0f);
            instance.priceTexts[buyIndex].text = string.Empty;
        }
        // Slots 0 and 1 unlock levels 2 and 3; slot 2 sets revives to 10 and slot 3 to
        // int.MaxValue. Each call only raises the stored value.
        if (buyIndex == 0)
        {
            UISceneMgr.SetUnlock(2);
        }else if(buyIndex == 1)
        {
            UISceneMgr.SetUnlock(3);
        }else if(buyIndex == 2)
        {
            UISceneMgr.SetReviveTimes(10);
        }else if(buyIndex == 3)
        {
            UISceneMgr.SetReviveTimes(int.MaxValue);
        }
		buyIndex = -1;
    }

    private static void BuyFail()
    {
        if (instance != null)
        {
            buyIndex = -1;
        }
    }
    private void CloseBuyResultPanel() {
        buyResultPanel.gameObject.SetActive(false);
    }
}
