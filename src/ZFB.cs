/*
 * Handles a web checkout flow. Alipay opens an order page in a browser supplied through
 * CreateWebBrowser, marks PlayerPrefs key "B" as "Y" and stores today's date in "D". When the
 * browser closes, or the app resumes with that mark set, readWWW polls an order-check service. It
 * then hands each returned product id to StoreFunction.OnIAPPurchaseSucceeded.
 */
using System.Collections;
using System;
using UnityEngine;
using System.Text;

public class ZFB : MonoBehaviour
{
    public UISprite blackBoard;
    public StoreFunction sf;

    public static string userName;

    /// <summary>
    /// If this is left null, OpenWebBrowser does nothing.
    /// </summary>
    public Action<int, int, string> CreateWebBrowser;
    public static Action WP8CloseWebBrowser;

    private float qureyTime = -1;

    void Start() {
        userName = SystemInfo.deviceUniqueIdentifier;
        WP8CloseWebBrowser += CloseWebBrowser;
    }

    void OpenWebBrowser(string url)
    {
        if (CreateWebBrowser != null)
        {
            CreateWebBrowser(Screen.width, Screen.height, url);
        }
    }

    void CloseWebBrowser()
    {
        StartCoroutine(readWWW());
    }

    public void Alipay(string number)
    {
        string extra = "GID=1&UID=" + userName + "&IID=" + number;
        OpenWebBrowser("http://game.lanveza.example/service/webservice.php?" + extra);
        PlayerPrefs.SetString("B", "Y");
        PlayerPrefs.SetString("D", DateTime.Today.ToString());
    }


    void OnApplicationPause(bool pauseStatus)
    {
        if (!pauseStatus && PlayerPrefs.GetString("B") == "Y")
        {
            // Resumes less than half a second apart skip the query but still move the timestamp.
            // qureyTime starts at -1, so the first resume always queries.
            if (Time.time - qureyTime < 0.5)
            {
                qureyTime = Time.time;
                return;
            }
            qureyTime = Time.time;
            StartCoroutine(readWWW()); 
        }
    }

    public IEnumerator readWWW()
    {
        WWW www = null;
        if (string.IsNullOrEmpty(userName))
        {
            Start();
        }
        // Range with int bounds excludes the upper value, so pid is between 100 and 998.
        int pid = UnityEngine.Random.Range(100, 999);
        string extra = "GID=1&UID=" + userName + "&PID=" + pid.ToString();
        string data = null;
        int counter = 0;
        // Makes up to four requests and stops at the first reply that is not empty.
        while (counter < 4)
        {
            www = new WWW("http://game.lanveza.example/CheckOrder.php?" + extra);
            yield return www;
            data = www.text;
            if (!string.IsNullOrEmpty(data))
            {
                break;
            }
            counter++;
        }
        string[] datas = null;
        if (!string.IsNullOrEmpty(data))
        {
            if (data.Contains(","))
            {
                datas = data.Split(',');
            }
            else
            {
                datas = new string[] { data };
            }
            
            // A reply like "1,3" credits products 1 and 3 and clears the pending mark.
            if (datas[0]!="-1")
            {
                foreach (string pData in datas)
                {
                    sf.OnIAPPurchaseSucceeded(pData);
                    PlayerPrefs.SetString("B", "N");
                }


            }
            else {
                // With a "-1" reply, the mark is cleared only when the stored date parses and
                // today is later than it. So an unmatched order keeps being checked for the rest
                // of that day.
                DateTime recodeTime = new DateTime();
                if (DateTime.TryParse(PlayerPrefs.GetString("D"), out recodeTime))
                {
                    if (DateTime.Compare(DateTime.Today,recodeTime)>0)
                    {
                        PlayerPrefs.SetString("B", "N");
                    }
                }
            }
                
        }
    }
}
