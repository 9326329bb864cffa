using GoogleMobileAds.Api;
using UnityEngine;

// The AdMob banner; none once the remove-ads purchase set "ADS" to 6 (then instance stays null).
public class ADS : MonoBehaviour
{
    public static ADS instance;
    public string bannerID = "YOUR_ADMOB_BANNER_ID";
    // Time.time (seconds) at which the last rewarded video finished; UnityAD sets it.
    public int timePass;
    BannerView banner;

    void Start()
    {
        if (instance != null || PlayerPrefs.GetInt("ADS") == 6)
        {
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
        banner = new BannerView(bannerID, AdSize.Banner, AdPosition.Bottom);
        banner.LoadAd(new AdRequest.Builder().Build());
    }

    public void HideBanner()
    {
        banner.Hide();
    }
}
