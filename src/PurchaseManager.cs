/*
 * Sets up Unity IAP for the game's products, turns completed purchases into rewards through
 * PurchaseProcess, and shows or hides the ad and ReBuy buttons of known scenes. Awake registers
 * the product IDs and starts initialization; the store later calls OnInitialized, which stores the
 * controller and sets the static initFinish flag. Every price getter, the button visibility and
 * Restore read initFinish, and until initialization has succeeded they return empty text, hide
 * buttons or only stop the spinner.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class PurchaseManager : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Set true in OnInitialized; OnInitializeFailed leaves it false.
    /// </summary>
    public static bool initFinish;
    private string prices;
    private static PurchaseManager _instance;
    public static PurchaseManager instance
    {
        get
        {
            // Creates a bare GameObject with this component when none exists; AddComponent runs
            // Awake at once, so _instance is set and store initialization starts before the
            // property returns.
            if (_instance == null)
            {
                _instance = new GameObject().AddComponent<PurchaseManager>();
            }
            return _instance;
        }
    }

    public IStoreController controller;
    public IExtensionProvider extensions;


    void Awake()
    {
        // A second PurchaseManager returns here without registering products or initializing the
        // store again.
        if (_instance != null)
        {
            return;
        }
        _instance = this;
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        //这里通过代码添加了内购商品，但是像3.7版本一样在unity内部搭建也没问题，只要商品ID一致即可。
        builder.AddProduct(PurchaseProcess.ADID, ProductType.NonConsumable);//去广告
        builder.AddProduct(PurchaseProcess.AllTipsID1, ProductType.NonConsumable);
        builder.AddProduct(PurchaseProcess.AllTipsID2, ProductType.NonConsumable);
        builder.AddProduct(PurchaseProcess.AllTipsID3, ProductType.NonConsumable);
        builder.AddProduct(PurchaseProcess.AllTipsID4, ProductType.NonConsumable);
        builder.AddProduct(PurchaseProcess.AllTipsInGame, ProductType.NonConsumable);
        builder.AddProduct(PurchaseProcess.Golds, ProductType.Consumable);
        builder.AddProduct(PurchaseProcess.OtherTips, ProductType.NonConsumable);

        // Initialization is asynchronous; the result arrives later in OnInitialized or
        // OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
        // Re-runs ShowHideADButton on each scene load, because the buttons are looked up by
        // hierarchy path in the newly loaded scene.
        UnityEngine.SceneManagement.SceneManager.sceneLoaded += (scene, mode) => ShowHideADButton();

        // Keeps this listener and the stored controller alive across scene changes.
        DontDestroyOnLoad(gameObject);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        initFinish = true;
        this.controller = controller;
        this.extensions = extensions;
        // Refreshes the buttons of the scene that is active when initialization finishes.
        ShowHideADButton();
    }


    /// <summary>
    /// Maps the purchased product ID to its reward; an ID without a case grants nothing but still
    /// hides the spinner and plays the congratulation sound.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        switch (e.purchasedProduct.definition.id)
        {
            case PurchaseProcess.AllTipsID1:
                PurchaseProcess.PurchaseTips(1);
                break;
            case PurchaseProcess.AllTipsID2:
                PurchaseProcess.PurchaseTips(2);
                break;
            case PurchaseProcess.AllTipsID3:
                PurchaseProcess.PurchaseTips(3);
                break;
            case PurchaseProcess.AllTipsID4:
                PurchaseProcess.PurchaseTips(4);
                break;
            case PurchaseProcess.AllTipsID5:
                PurchaseProcess.PurchaseTips(5);
                break;
            case PurchaseProcess.AllTipsID6:
                PurchaseProcess.PurchaseTips(6);
                break;
            case PurchaseProcess.AllTipsInGame:
                PurchaseProcess.PurchaseAllTips();
                break;
            case PurchaseProcess.Level2ID:
                PurchaseProcess.PurchaseLevel(2);
                break;
            case PurchaseProcess.Level3ID:
                PurchaseProcess.PurchaseLevel(3);
                break;
            case PurchaseProcess.Level4ID:
                PurchaseProcess.PurchaseLevel(4);
                break;
            case PurchaseProcess.ADID:
                PurchaseProcess.PurchaseAD();
                break;
            case PurchaseProcess.Golds:
                PurchaseProcess.PurchaseGold();
                break;
            case PurchaseProcess.OtherTips:
                PurchaseProcess.GetOtherTips();
                break;
        }
        DoRotate.HideRotate();
        SoundsManager.PlaySound_Congratulation();
        // Complete tells Unity IAP the purchase is finished, so the store does not deliver it
        // again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product item, PurchaseFailureReason r)
    {
        // Hides the spinner whatever the failure reason; no reward is granted.
        DoRotate.HideRotate();
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("Initialize Faild");
    } 

    void ShowHideADButton()
    {
        // Only build indexes 0 and 2 are handled; other scenes are left as they are.
        int index = UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex;
        if (index == 0)
        {
            GameObject adButton = GameObject.Find("/Canvas/Panel/SomeThings/ADS");
            GameObject ReBuy = GameObject.Find("/Canvas/Panel/SomeThings/ReBuy");
            // ReBuy is active exactly when initialization has finished.
            if (ReBuy!=null)
            {
                if (initFinish)
                {
                    ReBuy.SetActive(true);
                }
                else
                {
                    ReBuy.SetActive(false);
                }
            }
            if (adButton!=null)
            {
                // GetInt returns 0 for a missing key, so the ADS button shows until
                // PurchaseProcess.PurchaseAD stores 6 under "ADS".
                if (initFinish && PlayerPrefs.GetInt("ADS") != 6)
                {
                    if (adButton != null)
                    {
                        adButton.SetActive(true);
                    }
                    else
                    {
                        Debug.Log("Not found");
                    }
                }
                else if (adButton != null)
                {
                    adButton.SetActive(false);
                }
            }

            
        }
        else if (index == 2) {
            // Same rule as in scene 0, with the button found under the options panel path.
            GameObject adButton = GameObject.Find("/Canvas/Panel/Options/Mask/Things/ADS");
            if (initFinish && PlayerPrefs.GetInt("ADS") != 6)
            {
                if (adButton != null)
                {
                    adButton.SetActive(true);
                }
                else
                {
                    Debug.Log("Not found");
                }
            }
            else if (adButton != null)
            {
                adButton.SetActive(false);
            }
        }
    }
    //按钮使用
    public void Restore()
    {
        if (!initFinish)  //没初始化失败
        {
            
            DoRotate.HideRotate();
            return;
        }
        // Restored purchases come back through ProcessPurchase; this callback only hides the
        // spinner, whatever the result.
        extensions.GetExtension<IAppleExtensions>().RestoreTransactions(result => DoRotate.HideRotate());
    }

    //美化价钱
    public static string GetAllTipsPrice()
    {
        if (initFinish)
        {
            // Returns the store's localized price text, or an empty string before initialization
            // so the UI can show nothing.
            return instance.controller.products.WithID(PurchaseProcess.AllTipsInGame).metadata.localizedPriceString;
        }
        else
        {
            return string.Empty;
        }
    }

    public static string GetLevelTipsPrice(int level)
    {
        if (initFinish)
        {
            // Only levels 1 to 4 have a price; for example level 5 or 0 falls to default and
            // returns an empty string.
            switch (level)
            {
            		case 1:
                    return instance.controller.products.WithID(PurchaseProcess.AllTipsID1).metadata.localizedPriceString;
                case 2:
                    return instance.controller.products.WithID(PurchaseProcess.AllTipsID2).metadata.localizedPriceString;
                case 3:
                    return instance.controller.products.WithID(PurchaseProcess.AllTipsID3).metadata.localizedPriceString;
                case 4:
                    return instance.controller.products.WithID(PurchaseProcess.AllTipsID4).metadata.localizedPriceString;
                default: break;
            }
        }
        return string.Empty;
    }


    public static string GetADSPrice()
    {
        if (initFinish)
        {
            return instance.controller.products.WithID(PurchaseProcess.ADID).metadata.localizedPriceString;
        }
        else
        {
            return string.Empty;
        }
    }

    public static string GetOtherPrice()
    {
        if (initFinish)
        {
            return instance.controller.products.WithID(PurchaseProcess.OtherTips).metadata.localizedPriceString;
        }
        else
        {
            return string.Empty;
        }
    }

    //金币的价格
    public static string GetCoinsPrice()
    {
        if (initFinish)
        {
            return instance.controller.products.WithID(PurchaseProcess.Golds).metadata.localizedPriceString;
        }
        else
        {
            return string.Empty;
        }
    }
}
