/*
 * Shop window with three tabs (hearts, crystals, rotations) that switches a tab panel by index and
 * mirrors the player's heart, crystal and rotation counts from StaticUserData in its labels. Show
 * fills the labels directly when the window first opens. UpdateUI refreshes them with a scale
 * animation only where the text changed. Purchase buttons pass a one-letter product code to
 * ShopInformation. If the rotation purchase flag is set on close and no rotations remain, the
 * rotations game-over window opens.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HCRShop : UIWindow
{
    [Header("Managers Top Panel")]
    [SerializeField] private HeartLabel labelTopHeart;
    [SerializeField] private Text labelTopCrystal;
    [SerializeField] private Text labelTopRotate;

    [Header("Managers Label")]
    [SerializeField] private Text labelHeart;
    [SerializeField] private GameObject labelUnlimited;  
     
    [Space]
    [SerializeField] private Text labelCrystal;
    [SerializeField] private Text labelRotate;

    [Header("Managers Panel")]
    [SerializeField] private GameObject panelHeart;
    [SerializeField] private GameObject panelCrystal;
    [SerializeField] private GameObject panelRotate;

    [Space(10)]
    [SerializeField] private List<GameObject> listFirstBuy;

    /// <summary>
    /// Index of the visible tab panel: 0 is heart, 1 is crystal and 2 is rotation. -1 means no
    /// panel, so the first Show with a valid tab only activates a panel.
    /// </summary>
    private int openTab = -1;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Opening and tab switching are separate steps. Opening runs only while the window is closed,
    /// but the tab switch runs on every call. For example, Show(1) while open on tab 0 hides the
    /// heart panel and shows the crystal panel. A tab outside 0..2 hides the current panel and
    /// shows none.
    /// </summary>
    public override void Show(int tab = -1)
    {
        if (!isOpen)
        {
            base.Show();

            ShowUpdateUI();
        }                 

        if(openTab != tab)
        {
            switch(openTab)
            {
                case 0:
                    panelHeart.SetActive(false);
                    break;
                case 1:
                    panelCrystal.SetActive(false);
                    break;
                case 2:
                    panelRotate.SetActive(false);
                    break;
            }

            switch(tab)
            {
                case 0:
                    panelHeart.SetActive(true);
                    break;
                case 1:
                    panelCrystal.SetActive(true);
                    break;
                case 2:
                    panelRotate.SetActive(true);
                    break;
            }

            openTab = tab;
        }         
    }

    public override void Close()
    {
        base.Close();

        // The flag is cleared on close, so the game-over check runs once per purchase flow. With
        // zero or fewer rotations left, the game-over window opens.
        if (UICore.myAddres.isBuyRotation)
        {
            UICore.myAddres.isBuyRotation = false;
            if (StaticUserData.Rotation <= 0)
            {
                UICore.myAddres.WindowOpen("RotationsGameOver", -1);
            }
        }
    }

    /// <summary>
    /// Plain assignment without animation is used on opening, so the values do not pulse when the
    /// window appears.
    /// </summary>
    private void ShowUpdateUI()
    {
        labelCrystal.text = StaticUserData.Cristals.ToString();
        labelRotate.text = StaticUserData.Rotation.ToString();

        labelTopHeart.SetNumber(false);
        SetHeartUnlimited();
        UpdateLabel(labelHeart, StaticUserData.Heart.ToString());
        labelTopCrystal.text = StaticUserData.Cristals.ToString();
        labelTopRotate.text = StaticUserData.Rotation.ToString();

        HideFirstBuy();
    }

    public override void UpdateUI()
    {       
        UpdateLabel(labelCrystal, StaticUserData.Cristals.ToString());
        UpdateLabel(labelRotate, StaticUserData.Rotation.ToString());

        // Unlike ShowUpdateUI, this passes true to the heart label and animates any changed
        // values.
        labelTopHeart.SetNumber(true);
        SetHeartUnlimited();
        UpdateLabel(labelHeart, StaticUserData.Heart.ToString());
        UpdateLabel(labelTopCrystal, StaticUserData.Cristals.ToString());
        UpdateLabel(labelTopRotate, StaticUserData.Rotation.ToString());

        HideFirstBuy();
    }

    void SetHeartUnlimited()
    {
        // A heart count of -1 marks unlimited hearts, and the unlimited badge replaces the number.
        // Any other value leaves both objects as they are.
        if (StaticUserData.Heart == -1)
        {
            labelUnlimited.SetActive(true);
            labelHeart.gameObject.SetActive(false);
        }
    }

    void UpdateLabel(Text label, string textLabel)
    {
        // The label animates only when its text actually differs, so repeated UpdateUI calls don't
        // replay the pulse.
        if (label.text != textLabel)
        {
            UIExtensions.SetTextAnim(label, textLabel);
        }
    }

    private void HideFirstBuy()
    {
        // Once the FirstBuy key exists in PlayerPrefs, the first three first-purchase objects are
        // hidden. The list needs at least three entries.
        if(PlayerPrefs.HasKey("FirstBuy"))
        {
            listFirstBuy[0].SetActive(false);
            listFirstBuy[1].SetActive(false);
            listFirstBuy[2].SetActive(false);
        }
    }


    /// <summary>
    /// 'H', 'C' and 'R' select hearts, crystals and rotations in ShopInformation.BuyInShop, and
    /// buyNumber is passed through unchanged.
    /// </summary>
    public void BuyHeart(int buyNumber)
    {
        ShopInformation.myAddres.BuyInShop('H', buyNumber);
    }

    public void BuyCrystal(int buyNumber)
    {
        ShopInformation.myAddres.BuyInShop('C', buyNumber);
    }

    public void BuyRotate(int buyNumber)
    {
        ShopInformation.myAddres.BuyInShop('R', buyNumber);
    }
}
