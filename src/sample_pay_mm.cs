/*
 * Connects the store to in-app billing through IAP. Start initialises it, and half a second later
 * requests four consumable and five non-consumable products, writing prices for product1 to
 * product4 into productLabels and filling productsDict. mmBuy turns a store number into a product
 * name, reports a charge request to TDGAVirtualCurrency and starts the purchase, crediting
 * StoreFunction on success. ready becomes true once a product list has arrived. The handlers in
 * the lower region take a '#'-separated string; OnPaySuccess maps item names back to store numbers
 * or refills power.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class sample_pay_mm : MonoBehaviour
{
    public StoreFunction storeFunction;

    public UILabel[] productLabels;

    private List<IAPProduct> iapProducts = new List<IAPProduct>();
    private Dictionary<string, IAPProduct> productsDict = new Dictionary<string, IAPProduct>();

    private string tradeID = string.Empty;

    /// <summary>
    /// StoreFunction reads this to decide whether the price buttons accept clicks.
    /// </summary>
    public bool ready
    {
        get { return iapProducts.Count > 0; }
    }

    // Use this for initialization
    void Start()
    {
        string key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
        IAP.init(key);
        Invoke("RequrestProduct", 0.5f);
    }

    void RequrestProduct()
    {
        Debug.Log("RequrestProduct");
        string[] consumableProducts = new string[] { "product1", "product2", "product3", "product4" };
        string[] nonConsumableProductIDs = new string[] { "anotherProduct", "tt", "testProduct", "sevenDays", "oneMonthSubsciber" };
        IAP.requestProductData(nonConsumableProductIDs, consumableProducts, productList =>
        {
            Debug.Log("Product list received");
            // A null list empties the products, which makes ready false, and shows "--" on every
            // label.
            if (productList==null)
            {
                iapProducts.Clear();
                for (int i = 0; i < productLabels.Length; i++)
                {
                    productLabels[i].text = "--";
                }
                return;
            
            }

            iapProducts = productList;
            foreach (var item in iapProducts)
            {
                // Each productId is stored here, and mmBuy reads the price from this dictionary.
                productsDict.Add(item.productId, item);
                Debug.Log(item.productId);
                Debug.Log(item.currencyCode);
                Debug.Log(item.description);
                Debug.Log(item.price);
                Debug.Log(item.title);
                switch (item.productId)
                {
                    case "product1":
                        productLabels[0].text = item.price;
                        break;
                    case "product2":
                        productLabels[1].text = item.price;
                        break;
                    case "product3":
                        productLabels[2].text = item.price;
                        break;
                    case "product4":
                        productLabels[3].text = item.price;
                        break;
                }
            }

        });

    }

    void OnDestroy()
    {
    }

    public void mmBuy(int id)
    {
        string paycode = string.Empty, productID = string.Empty, productName = string.Empty, number = string.Empty;
        double cost = 0;
        // Only productName and cost are passed on below, to the charge request.
        switch (id)
        {
            case 1:
                productID = "140224024876";
                productName = "一堆芒果";
                number = "4";
                cost = 100;
                break;
            case 2:
                productID = "140224024877";
                productName = "一袋芒果";
                number = "8";
                cost = 525;
                break;
            case 3:
                productID = "140224024878";
                productName = "一筐芒果";
                number = "16";
                cost = 1650;
                break;
            case 4:
                productID = "140224024879";
                productName = "一箱芒果";
                number = "30";
                cost = 3600;
                break;
            case 5:
                productName = "恢复全部体力";
                number = "2";
                cost = 10;
                break;
        }
        DateTime dt = new DateTime();
        // tradeID is the current tick count as text, used later to report success for the same
        // charge.
        tradeID = DateTime.Now.Ticks.ToString();
        // The price for "product" + id comes from productsDict, with the first three characters of
        // its text removed before parsing it as a double. The list must hold that product, or the
        // dictionary lookup throws.
        TDGAVirtualCurrency.OnChargeRequest(tradeID, productName, double.Parse(productsDict["product" + id].price.Remove(0, 3)), "HKD", cost, "GooglePlay");

        // On success, the same id as a string goes to StoreFunction, which adds the matching
        // mangoes. A failure is only logged, leaving StoreFunction's buyState to its one-second
        // reset.
        IAP.purchaseConsumableProduct("product" + id, (didSucceed, error) =>
        {
            Debug.Log("purchasing product product" + id + " result: " + didSucceed);
            if (!didSucceed)
            {
                Debug.Log("purchase error: " + error);
            }
            else
            {
                TDGAVirtualCurrency.OnChargeSuccess(tradeID);
                storeFunction.OnIAPPurchaseSucceeded(id.ToString());
            }
        });
    }

    #region Coding by MobileMM
    /**本机mm支付成功*/
    void OnPaySuccess(string arg)
    {
        // Fields are split on '#': index 1 is the trade id reported as successful and index 4 is
        // the item name, so the string needs at least five fields.
        string[] ua = arg.Split(new char[] { '#' });
        TDGAVirtualCurrency.OnChargeSuccess(ua[1]);

        switch (ua[4])
        {
		case "一堆芒果":
                storeFunction.OnIAPPurchaseSucceeded("1");
                break;
            case "一袋芒果":
                storeFunction.OnIAPPurchaseSucceeded("2");
                break;
            case "一筐芒果":
                storeFunction.OnIAPPurchaseSucceeded("3");
                break;
            case "一箱芒果":
                storeFunction.OnIAPPurchaseSucceeded("4");
                break;
            case "恢复全部体力":
                // The power refill adds maxPower through PowerLimit.playerPower.
                PowerLimit.playerPower.AddPower(PowerLimit.playerPower.maxPower);
                break;
        }
    }//OnPaySuccess() end

    /**本机mm支付失败*/
    void OnPayFailed(string arg)
    {
        string[] ua = arg.Split(new char[] { '#' });
    }//OnPayFailed() end

    /**本机mm支付完成*/
    void PayFinish(string arg)
    {
    }//PayFinish() end

    void Handler_PaySucceed(string info)
    {
    }

    void Handler_PayFailed(string info)
    {
    }

    /// <summary>
    /// Stores the trade id so that Handler_PaySuccessInfo reports the same trade.
    /// </summary>
    void Handler_PayRequestInfo(string payId, string tradeId)
    {
        tradeID = tradeId;
        string str = string.Empty;
    }

    void Handler_PaySuccessInfo()
    {
        TDGAVirtualCurrency.OnChargeSuccess(tradeID);
    }
    #endregion
}
