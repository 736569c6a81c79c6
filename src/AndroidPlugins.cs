/*
 * Bridges game code to the Android activity: each Java call fetches UnityPlayer.currentActivity
 * through AndroidJavaClass and invokes a named Java method on it, disposing both handles with
 * using. Start adds bonus coins reported by the activity to the saved gold total. MoneyPay starts
 * a purchase, and billingPointCB receives the result string and routes it by item id to a
 * SystemControl success method. MoneyPayInterval, counted down in Update, blocks repeat purchase
 * requests for one second.
 */
using UnityEngine;

public class AndroidPlugins : MonoBehaviour
{
    /// <summary>
    /// Item ids compared against the text that precedes the final status digit of a billing result.
    /// </summary>
    public const string BuyGoldID = "2";
    public const string ActiveGameID = "1";
    public const string BuyDragID = "3";

    private float MoneyPayInterval = 0;

    // Use this for initialization
    void Start()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                int v = jo.Call<int>("getBonusCoins");

                DataManager manager = DataManager.GetInstance();
                manager.AddToTatalGoldCount(v);
                // The new total is saved immediately, the same pair of calls AddCoins makes.
                manager.SaveTotalGoldCount();
            }
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (MoneyPayInterval > 0)
        {
            MoneyPayInterval -= Time.deltaTime;
        }
    }

    public void quit()
    {
        Application.Quit();
    }

    public void logEventData(string eventid,string label)
    {
        // In test mode the event is also written to the Unity log; it is still sent to Java.
        if (AppConfigs.IsTest)
        {
            Debug.Log("eventid: " + eventid + "   label:" + label);
        }
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("logTalkingData", eventid, label);
            }
        }
    }

    public void MoneyPay(int money, string daojutitle, string daojuID)
    {
        // Requests arriving within one second of the previous one are dropped without any
        // callback.
        if (MoneyPayInterval <= 0)
        {
            if (AppConfigs.IsTest)
            {
                // Test mode skips Java and reports success directly: id "2" becomes "22", which
                // billingPointCB reads as gold bought.
                billingPointCB(daojuID + "2");
            }
            else
            {
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        jo.Call("billingPointUp", money.ToString(), daojutitle, daojuID);
                    }
                }
            }

            MoneyPayInterval = 1;
        }
        else
        {

        }
    }

    public void billingPointCB(string result)
    {
        // The last character is the status and the rest is the item id: "13" gives id "1" with
        // status 3, which is ignored, while "32" triggers BuyDragSucess. An empty string makes
        // Substring throw, and a non-digit last character makes int.Parse throw.
        string gamestring = result.Substring(0, result.Length - 1);
        int successID = int.Parse(result.Substring(result.Length - 1));

        if (successID == 2)
        {
            if (gamestring == BuyGoldID)
            {
                SystemControl.Instance.BuyGoldSuccess();
            }
            else if (gamestring == ActiveGameID)
            {
                SystemControl.Instance.ActiveGameSucess();
            }
            else if (gamestring == BuyDragID)
            {
                SystemControl.Instance.BuyDragSucess();
            }
        }
    }

    public void QQCenter()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // QQCenter and QQHighScore call the same Java method, differing only in the
                // integer argument 1 or 2.
                jo.Call("startQQWeb",1);
            }
        }
    }

    public void QQHighScore()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("startQQWeb", 2);
            }
        }
    }

    public string GetOperators()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                string mno = jo.Call<string>("getMNO");
                return mno;
            }
        }
    }

    public void SendHighScore(int score)
    {
    }

    public void SendHighMeter(int meter)
    {
    }

    public void QueryExit()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("queryQuitGame");
            }
        }
    }

    public void AddCoins(string coinCount)
    {
        int c = 0;
        // Text that is not an integer is ignored; a negative number is passed on unchanged.
        if (int.TryParse(coinCount,out c))
        {
            DataManager manager = DataManager.GetInstance();
            manager.AddToTatalGoldCount(c);
            manager.SaveTotalGoldCount();
        }
    }

    public void SendWeiBo(string fileName,string message)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("syncMicBlog", fileName, message);
            }
        }
    }
}
