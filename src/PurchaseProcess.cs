#define ADS_ENABLE

using UnityEngine;

public class PurchaseProcess : MonoBehaviour
{
    #region 所有动态奖品和静态奖品ID
    public const string AllTipsID1 = "cthulhu_tips1";
    public const string AllTipsID2 = "cthulhu_tips2";
    public const string AllTipsID3 = "cthulhu_tips3";
    public const string AllTipsID4 = "cthulhu_tips4";
    public const string AllTipsID5 = "guo_war_tips5";
    public const string AllTipsID6 = "guo_war_tips6";

    public const string OtherTips = "cthulhu_tipsbranch";
    public const string AllTipsInGame = "cthulhu_alltips";

    public const string Level2ID = "mishi18_guo_unlock";
    public const string Level3ID = "room_18_unlock3";
    public const string Level4ID = "room_18_unlock4";

    public const string ADID = "cthulhu_ads";
    public const string Golds = "cthulhu_coinss20";

    #endregion

    public static void BuyAD()
    {
        PurchaseManager.instance.controller.InitiatePurchase(ADID);
    }

    public static void BuyOtherTips()
    {
        PurchaseManager.instance.controller.InitiatePurchase(OtherTips);
    }

    public static void BuyLevelTips(int level)
    {
        switch (level)
        {
            case 1:
                PurchaseManager.instance.controller.InitiatePurchase(AllTipsID1);
                break;
            case 2:
                PurchaseManager.instance.controller.InitiatePurchase(AllTipsID2);
                break;
            case 3:
                PurchaseManager.instance.controller.InitiatePurchase(AllTipsID3);
                break;
            case 4:
                PurchaseManager.instance.controller.InitiatePurchase(AllTipsID4);
                break;
            case 5:
                PurchaseManager.instance.controller.InitiatePurchase(AllTipsID5);
                break;
            case 6:
                PurchaseManager.instance.controller.InitiatePurchase(AllTipsID6);
                break;
            default:
                break;
        }
    }

    public static void BuyLevels(int level)
    {
        if (level == 2)
        {
            PurchaseManager.instance.controller.InitiatePurchase(Level2ID);
        }
        else if (level == 3)
        {
            PurchaseManager.instance.controller.InitiatePurchase(Level3ID);
        }
        else if (level == 4)
        {
            PurchaseManager.instance.controller.InitiatePurchase(Level4ID);
        }
    }

    public static void BuyAllTips()
    {
        if (!PurchaseManager.initFinish)  //没初始化失败
        {
            DoRotate.HideRotate();
            return;
        }
        PurchaseManager.instance.controller.InitiatePurchase(AllTipsInGame);
    }

    //买金币
    public static void BuyGolds()
    {
        if (!PurchaseManager.initFinish)  //没初始化失败
        {
            DoRotate.HideRotate();
            return;
        }
        PurchaseManager.instance.controller.InitiatePurchase(Golds);
    }

    //购买单个通将游戏的过关图片
    public static void PurchaseTips(int level)
    {
        DoRotate.HideRotate();
        PlayerPrefs.SetInt("TipsG" + level, 6);
        SaveBuy.instance.Save("TipsG" + level);
    }

    //购买所有过关图片
    public static void PurchaseAllTips()
    {
        DoRotate.HideRotate();

        for (int i = 1; i <= 6; i++)
        {
            PlayerPrefs.SetInt("TipsG" + i, 6);
            SaveBuy.instance.Save("TipsG" + i);
        }

        PlayerPrefs.SetInt("AllTipsGet", 6); //购买内购后才会显示自己的道具
        SaveBuy.instance.Save("AllTipsGet");
    }

    //购买广告，关闭广告
    public static void PurchaseAD()
    {
        DoRotate.HideRotate();
        PlayerPrefs.SetInt("ADS", 6);
        SaveBuy.instance.Save("ADS");

#if ADS_ENABLE
        if (ADS.instance != null)
        {
            ADS.instance.HideBanner();
            Destroy(ADS.instance.gameObject);
        }
#endif
    }

    public static void PurchaseGold()  //购买金币
    {
        DoRotate.HideRotate();
        PlayerPrefs.SetInt("Counts", PlayerPrefs.GetInt("Counts") + 20);
        UIDO.UpdateGoldText();
    }

    public static void PurchaseLevel(int level)
    {
        PlayerPrefs.SetInt("LevelOpen" + level, 6);
    }


    public static void RestoreProducts()
    {
        DoRotate.ShowRotate();
        PurchaseManager.instance.Restore();
    }


    public static void GetOtherTips()  
    {
        DoRotate.HideRotate();
        PlayerPrefs.SetInt("OtherTips", 6);
    }

}
