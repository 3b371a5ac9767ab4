/*
 * Runs the mango store panel. Price buttons call BuyA to BuyD, which pass product numbers 1 to 4
 * to sample_pay_mm. Payment code calls OnIAPPurchaseSucceeded back with the same number as a
 * string, which adds mangoes to GameData and shows a success board. buyState blocks a second
 * purchase for one second or until a success arrives. On enable, the price colliders are turned on
 * only when the payment component has product data.
 */
using UnityEngine;


public class StoreFunction : MonoBehaviour {

    //任务完成接受变量
    public GameData usedGameData;

    public ScreenInfoBoard sib;

    public UILabel succedBuyInfoLabel;

    public GameObject succedBuyInfoBoard;

    //价格面板
    public GameObject price1;
    public GameObject price2;
    public GameObject price3;
    public GameObject price4;
    public sample_pay_mm PayMM;

    /// <summary>
    /// Mango amounts granted for products 1 to 4.
    /// </summary>
    private int addA = 200;
    private int addB = 1200;
    private int addC = 3800;
    private int addD = 8000;

    private bool buyState = false;

    /// <summary>
    /// An unknown id adds nothing but still shows the success board and clears buyState. For "3",
    /// the bank gains 3800 mangoes.
    /// </summary>
    public void OnIAPPurchaseSucceeded(string a_ProductID)
    {
        int mangoCount = 0;
        switch (a_ProductID)
        {
            case "1":
                SuccedBuyA();
                mangoCount = addA;
                break;
            case "2":
                SuccedBuyB();
                mangoCount = addB;
                break;
            case "3":
                SuccedBuyC();
                mangoCount = addC;
                break;
            case "4":
                SuccedBuyD();
                mangoCount = addD;
                break;
        }

        //购买成功提示
        succedBuyInfoLabel.text = Localization.instance.Get("购买成功啦～");
        succedBuyInfoBoard.SetActive(true);
        buyState = false;
    }
    private void PurchaseIAPItem(int a_ProductID)
    {
        Debug.Log(a_ProductID);
        // Taps within one second are ignored. Invoke clears the flag after that second whatever
        // the payment result.
        if (!buyState)
        {
            buyState = true;
            Invoke("ResetBuyState", 1);
            PayMM.mmBuy(a_ProductID);
        }
    }

    void OnEnable() {
        // The check is skipped during the first half second after a level loads, so the colliders
        // keep their scene state then.
        if (Time.timeSinceLevelLoad>0.5)
        {
            if (!PayMM.ready)
            {
                sib.ShowLabel(Localization.instance.Get("暂未获得商品信息，请稍后重试！"),2f);
                price1.collider.enabled = false;
                price2.collider.enabled = false;
                price3.collider.enabled = false;
                price4.collider.enabled = false;
            }
            else
            {
                price1.collider.enabled = true;
                price2.collider.enabled = true;
                price3.collider.enabled = true;
                price4.collider.enabled = true;
            }
        } 
    }

    void ResetBuyState()
    {
        buyState = false;
    }


    void BuyA()
    {
        PurchaseIAPItem(1);
    }
    void BuyB()
    {
        PurchaseIAPItem(2);
    }
    void BuyC()
    {
        PurchaseIAPItem(3);
    }
    void BuyD()
    {
        PurchaseIAPItem(4);
    }
    //完成购买面板
    void CloseSuccedBuyInfo() {
        succedBuyInfoBoard.SetActive(false);
    }
    void SuccedBuyA()
    {
        usedGameData.mangoCount += addA;
    }
    void SuccedBuyB()
    {
        usedGameData.mangoCount += addB;
    }
    void SuccedBuyC()
    {
        usedGameData.mangoCount += addC;
    }
    void SuccedBuyD()
    {
        usedGameData.mangoCount += addD;
    }
}
