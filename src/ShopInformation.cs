/*
 * Defines the product data and the component that sells it. BuyInShop handles hearts, crystals and
 * rotations: free items start a rewarded ad, items with a purchase id go to the real-money
 * purchaser, and the rest are paid in crystals. BuyInStore sells theme, background and chip skins
 * for crystals, marks them bought and saves the bought ids through SaveManager, and Start restores
 * those flags from the saved ids. PurchasedProduct credits crystal and heart purchases. Each
 * method refreshes the UI through UICore unless it first returns on an unknown type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ShopProduct
{
    /// <summary>
    /// The text "free" marks an ad-rewarded product, and any other non-empty id is sent to the
    /// real-money purchaser.
    /// </summary>
    public string idPurchase;
    public int howMany = 1;
    /// <summary>
    /// Used only when idPurchase is empty.
    /// </summary>
    public int costInCrystal = -1;

    public bool IsFree
    {
        get
        {
            return idPurchase == "free";
        }
    }
}

[Serializable]
public class StoreProduct
{
    public Enums.SkinGraphics idSkin;
    public bool itemBought;
    public int costInCrystal;

    public string idPurchase;
    [HideInInspector]
    public char typeProduct;
    public float costInMoney = -1.0f;

    /// <summary>
    /// A crystal price takes precedence over a money price, so costInCrystal 50 with costInMoney
    /// 0.99 gives 'C'. Zero or negative in both gives 'F'.
    /// </summary>
    public char TypeCost {
        get {
            if (costInCrystal > 0)
                return 'C';
            if (costInMoney > 0.0f)
                return 'M';
            return 'F';
        }
    }

    /// <summary>
    /// Same precedence as TypeCost: a money price of 1.99 reads "1.99$", and a product with neither
    /// price gives an empty string.
    /// </summary>
    public string CostString {
        get {
            if (costInCrystal > 0)
                return costInCrystal.ToString();
            if (costInMoney > 0.0f)
                return costInMoney.ToString() + "$";
            return string.Empty;
        }
    }        
}

public class ShopInformation : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, and other scripts reach the shop through it.
    /// </summary>
    public static ShopInformation myAddres;

    #region List Shop Product
    [Header("Managers Shop Product")]
    public List<ShopProduct> listHeart;
    public List<ShopProduct> listCrystal;
    public List<ShopProduct> listRotate;
    #endregion

    #region List Store Product
    [Header("Managers Store Product")]
    [SerializeField] List<StoreProduct> listTheme;
    [SerializeField] List<StoreProduct> listBackground;
    [SerializeField] List<StoreProduct> listChips;

    public List<StoreProduct> GetAllTheme { get { return listTheme; } }
    public List<StoreProduct> GetAllBackground { get { return listBackground; } }
    public List<StoreProduct> GetAllChips { get { return listChips; } }
    #endregion

    void Awake()
    {
        myAddres = this;
    }

    void Start() {
        // Start runs after Awake, so the inspector lists are in place when the saved ids are
        // applied to them.
        LoadDataBuySkin();
    }

    #region Shop Product

    /// <summary>
    /// 'H', 'C' or 'R' selects the list, and idProduct must be a valid index into it.
    /// </summary>
    public void BuyInShop(char typeProduct, int idProduct)
    {
        ShopProduct product;
        switch (typeProduct)
        {
            case 'H':
                product = listHeart[idProduct];
                break;
            case 'C':
                product = listCrystal[idProduct];
                break;
            case 'R':
                product = listRotate[idProduct];
                break;
            default:
                Debug.LogError("No typeProduct!!");
                return;
        }
            

        if (product.IsFree == false)
        {
            // Products with a purchase id change no counters here; only the purchaser call is
            // made.
            if (product.idPurchase != string.Empty)
            {
                CompleteProject.Purchaser.BuyProductID(product.idPurchase);
            }
            else
            {
                // Example: a price of 30 with 50 crystals leaves 20, then howMany is added to the
                // matching counter. Buying crystals with crystals therefore nets howMany minus the
                // price.
                if (product.costInCrystal <= StaticUserData.Cristals)
                {
                    SoundController.myAddress.Play("Buy");
                    StaticUserData.Cristals -= product.costInCrystal;
                    switch (typeProduct)
                    {
                        case 'H':
                            StaticUserData.Heart += product.howMany;
                            break;
                        case 'C':
                            StaticUserData.Cristals += product.howMany;
                            break;
                        case 'R':
                            StaticUserData.Rotation += product.howMany;
                            break;
                    }
                }
                else {
                    //кристалы не хватает
                    UICore.myAddres.WindowOpen("NotEnoughCristals", -1);
                }
            }

        }
        else
        {
            // Each type passes its own tag to the rewarded ad, and no reward is granted here.
            switch (typeProduct)
            {
                case 'H':
                    GoogleAdMobManager.GetInstance().ShowRewardedVideoAd("HEART");
                    break;
                case 'C':
                    GoogleAdMobManager.GetInstance().ShowRewardedVideoAd("Crystal");
                    break;
                case 'R':
                    GoogleAdMobManager.GetInstance().ShowRewardedVideoAd("Rotate");
                    break;
            }
        }

        UICore.myAddres.UIUpdate();
    }
    #endregion

    #region Store Product

    /// <summary>
    /// 'T', 'B' or 'C' picks the theme, background or chips list. As in the shop, idProduct must be
    /// in range.
    /// </summary>
    public void BuyInStore(char typeProduct, int idProduct)
    {
        StoreProduct product;
        switch (typeProduct)
        {
            case 'T':
                product = listTheme[idProduct];
                break;
            case 'B':
                product = listBackground[idProduct];
                break;
            case 'C':
                product = listChips[idProduct];
                break;
            default:
                Debug.LogError("No typeProduct!!");
                return;
        }

        if (product.costInCrystal <= StaticUserData.Cristals)
        {
            SoundController.myAddress.Play("Buy");
            StaticUserData.Cristals -= product.costInCrystal;
            // The flag must be set before saving, because the Save methods rebuild the id list
            // from every product's itemBought flag.
            product.itemBought = true;
            switch (typeProduct)
            {
                case 'T':
                    SaveBuySkinTheme();
                    break;
                case 'B':
                    SaveBuySkinBackground();
                    break;
                case 'C':
                    SaveBuySkinChips();
                    break;
            }
        }
        else
        {
            //кристалы не хватает
            UICore.myAddres.WindowOpen("NotEnoughCristals", -1);
           
        }
        UICore.myAddres.UIUpdate();
    }
    #endregion

    public void PurchasedProduct(char typeProduct, int idProduct)
    {
        switch (typeProduct)
        {
            case 'C':
                // The pack amount is multiplied by the "FirstBuy" preference, which is 2 while
                // unset, so a pack of 100 gives 200.
                StaticUserData.Cristals += listCrystal[idProduct].howMany * (PlayerPrefs.GetInt("FirstBuy", 2));
                break;
            case 'H':
                UICore.myAddres.WindowClose();
                StaticUserData.Heart = -1;
                break;
            default:
                Debug.LogError("PurchasedProduct: нету такого товара");
                return;
        }
        SoundController.myAddress.Play("Buy");
        UICore.myAddres.UIUpdate();
    }

    /// <summary>
    /// For each saved id, flags every product in the matching list whose idSkin equals it. Ids with
    /// no matching product are ignored, and flags are only set here, never cleared.
    /// </summary>
    private void LoadDataBuySkin()
    {
        List<Enums.SkinGraphics> buyThemes = SaveManager.GetBuySkinThemes();
        foreach (var skin in buyThemes)
        {
            foreach (var product in listTheme)
            {
                if (product.idSkin == skin)
                {
                    product.itemBought = true;
                }
            }
        }

        List<Enums.SkinGraphics> buyBackgrounds = SaveManager.GetBuySkinBackground();
        foreach (var skin in buyBackgrounds)
        {
            foreach (var product in listBackground)
            {
                if (product.idSkin == skin)
                {
                    product.itemBought = true;
                }
            }
        }

        List<Enums.SkinGraphics> buyChips = SaveManager.GetBuySkinChips();
        foreach (var skin in buyChips)
        {
            foreach (var product in listChips)
            {
                if (product.idSkin == skin)
                {
                    product.itemBought = true;
                }
            }
        }
    }

    /// <summary>
    /// Collects the flagged ids in list order. When called after a purchase, at least one item is
    /// flagged, which SetBuySkinThemes needs because it reads index 0.
    /// </summary>
    private void SaveBuySkinTheme()
    {
        List<Enums.SkinGraphics> listSkinBuy = new List<Enums.SkinGraphics>();
        foreach (var item in listTheme)
            if (item.itemBought)
                listSkinBuy.Add(item.idSkin);

        SaveManager.SetBuySkinThemes(listSkinBuy);
    }

    private void SaveBuySkinBackground()
    {
        List<Enums.SkinGraphics> listSkinBuy = new List<Enums.SkinGraphics>();
        foreach (var item in listBackground)
            if (item.itemBought)
                listSkinBuy.Add(item.idSkin);

        SaveManager.SetBuySkinBackground(listSkinBuy);
    }    

    private void SaveBuySkinChips()
    {
        List<Enums.SkinGraphics> listSkinBuy = new List<Enums.SkinGraphics>();
        foreach (var item in listChips)
            if (item.itemBought)
                listSkinBuy.Add(item.idSkin);

        SaveManager.SetBuySkinChips(listSkinBuy);
    }    
}
