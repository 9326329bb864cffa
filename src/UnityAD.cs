/*
 * Wraps Unity Ads rewarded video and pays rewards into the PlayerPrefs "Counts" value. The first
 * UnityAD to start becomes a persistent singleton; it initializes Advertisement and polls
 * readiness every 5 s into the static adReady flag that other scripts read. WatchUnityAD runs a
 * caller's action after a finished view. ShowRewardedAd raises a "WatchTimes" counter and routes
 * the result to one of two handlers whose payout depends on that counter.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using Random = System.Random;

public class UnityAD : MonoBehaviour
{
    /// <summary>
    /// Written only by CheckIsReady; VideoButtonShow reads it to show or hide its button.
    /// </summary>
    public static bool adReady;

    public static UnityAD instance;

    // Use this for initialization
    void Start ()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            // Later copies return here without initializing or persisting, and they are not
            // destroyed.
            return;
        }
        
        DontDestroyOnLoad(gameObject);
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
        
        // First check after 1 s, then every 5 s.
        InvokeRepeating("CheckIsReady",1,5);
    }

    void CheckIsReady()
    {
        adReady = Advertisement.IsReady();
    }

    public static void WatchUnityAD(Action ac)
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            ShowOptions options = new ShowOptions
            {
                resultCallback = result =>
                {
                    // Only a finished view runs the action; a skipped or failed view does nothing.
                    if (result == ShowResult.Finished)
                    {
                        ac();
                    }
                }
            };
            Advertisement.Show("rewardedVideo", options);
        }
    }
    
    public void ShowRewardedAd(int counts)
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            // A value of 2 uses HandleShowResult; any other value uses HandleShowResult3.
            if (counts == 2)
            {
                var options = new ShowOptions {resultCallback = HandleShowResult};
                Advertisement.Show("rewardedVideo", options);
            }
            else
            {
                var options = new ShowOptions {resultCallback = HandleShowResult3};
                Advertisement.Show("rewardedVideo", options);
            }

         
            // Counts every ad that is ready and shown, starting at 1, whether or not the view
            // finishes.
            if (PlayerPrefs.GetInt("WatchTimes") != 0)
            {
                PlayerPrefs.SetInt("WatchTimes", PlayerPrefs.GetInt("WatchTimes")+1);
            }
            else
            {
                PlayerPrefs.SetInt("WatchTimes", 1);
            }
            
            Debug.Log(PlayerPrefs.GetInt("WatchTimes"));
        }
    }
    
    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
            {
                Debug.Log("The ad was successfully shown.");
                // "WatchTimes" of 1 or 2 pays 5; from 3 onward it pays a random 2, 3 or 4.
                if (PlayerPrefs.GetInt("WatchTimes") > 2)
                {
                    PlayerPrefs.SetInt("Counts", PlayerPrefs.GetInt("Counts") + GetRandomInt());
                }
                else
                {
                    PlayerPrefs.SetInt("Counts", PlayerPrefs.GetInt("Counts") + 5);
                }

                if (ADS.instance != null)//无广告则null
                {
                    // Stores the seconds since startup as a whole number.
                    ADS.instance.timePass = (int)Time.time;
                }

                UIDO.UpdateGoldText();
                PlayerPrefs.SetInt("WatchAD", 6);
                
                SaveBuy.instance.Save("WatchAD");
            }
                break;
        }
    }
    
    private void HandleShowResult3(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
            {
                Debug.Log("The ad was successfully shown.");
                // "WatchTimes" of 1 pays 10; from 2 onward it pays twice a random draw, so 4, 6 or
                // 8.
                if (PlayerPrefs.GetInt("WatchTimes") >= 2)
                {
                    PlayerPrefs.SetInt("Counts", PlayerPrefs.GetInt("Counts") + GetRandomInt()*2);
                }
                else
                {
                    PlayerPrefs.SetInt("Counts", PlayerPrefs.GetInt("Counts") + 10);
                }

                if (ADS.instance != null)
                {
                    ADS.instance.timePass = (int)Time.time;
                }

                UIDO.UpdateGoldText();
                PlayerPrefs.SetInt("WatchAD", 6);
            }
                break;
        }
    }

    /// <summary>
    /// p is uniform over 1 to 10: values 1–5 give 2 (50%), 6–7 give 3 (20%), and 8–10 give 4 (30%).
    /// </summary>
    int GetRandomInt()
    {
        Random r = new Random();
        int p = r.Next(1, 11);

        int final = 2;

        if (p <= 5)
        {
            final = 2;
        }else if(p > 5 && p < 8)
        {
            final = 3;
        }
        else
        {
            final = 4;
        }
        
        return final;
    }
}
