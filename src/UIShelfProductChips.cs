/*
 * Store shelf for one chip skin set, with four preview images hidden behind lock objects until the
 * set is bought. It has an optional buy button and a toggle that adds or removes the skin in
 * StaticUserData.SkinChips. Unchecking the last selected skin adds SKIN_0 back, so the selection
 * never ends up empty.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIShelfProductChips : MonoBehaviour
{
    [SerializeField] private Image imgCover;
    [SerializeField] private List<Image> imgPreview;
    [SerializeField] private List<GameObject> lockPreview;
    [SerializeField] private Transform parentButton;
    [SerializeField] private Toggle buttonToggle;

    private GameObject buyButton;

    private StoreProduct infoProduct;

    public Enums.SkinNode GetIdSkin { get { return (Enums.SkinNode)infoProduct.idSkin; } }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// button is null for bought products. The bought branch hides the locks and loads the real
    /// previews.
    /// </summary>
    public void Init(StoreProduct product, Sprite cover, GameObject button = null)
    {
        infoProduct = product;

        imgCover.sprite = cover;

        if (button != null)
        {
            buyButton = button;
            buyButton.transform.SetParent(parentButton);
            buyButton.transform.localPosition = Vector3.zero;
            buyButton.transform.localScale = Vector3.one;
            buyButton.GetComponent<ButtonBuy>().Init(gameObject, product.CostString);
        }

        if (infoProduct.itemBought)
        {
            buttonToggle.gameObject.SetActive(true);
            UnlockPrevie();
        }
    }

    public void ToggleCheck(bool isOn)
    {
        buttonToggle.isOn = isOn;
    }

    /// <summary>
    /// This method is private, unlike the theme shelf's UpdateUI, so it runs only from
    /// BuyButtonClick.
    /// </summary>
    private void UpdateUI()
    {
        if (infoProduct.itemBought)
        {
            if (buyButton != null) { buyButton.SetActive(false); }
            buttonToggle.gameObject.SetActive(true);
            UnlockPrevie();
        }
    }

    void UnlockPrevie()
    {
        foreach(GameObject l in lockPreview)
        {
            l.SetActive(false);
        }

        // Needs at least four sprites from GraphicsResources and four preview images, because the
        // loop fills indices 0 to 3.
        List<Sprite> sprPreview = GraphicsResources.myAddres.GetAllSpriteSkin(GetIdSkin);

        for (int i = 0; i < 4; ++i)
        {
            imgPreview[i].sprite = sprPreview[i];
        }
    }

    public void ClickToggle(bool isOn)
    {
        Enums.SkinNode skinChips = (Enums.SkinNode)infoProduct.idSkin;

        if (isOn)
        {
            // The Contains check keeps duplicates out when a skin that is already listed is turned
            // on.
            if(!StaticUserData.SkinChips.Contains(skinChips))
            {
                StaticUserData.SkinChips.Add(skinChips);
            }
        }
        else
        {
            StaticUserData.SkinChips.Remove(skinChips);

            // If unchecking emptied the selection, SKIN_0 is added back and UICore.UIUpdate is
            // asked to refresh, so views can show the restored default.
            if(StaticUserData.SkinChips.Count == 0)
            {
                StaticUserData.SkinChips.Add(Enums.SkinNode.SKIN_0);
                UICore.myAddres.UIUpdate();
            }
        }
    }

    public void BuyButtonClick()
    {
        ShopInformation.myAddres.BuyInStore(infoProduct.typeProduct, (int)infoProduct.idSkin);
        UpdateUI();
    }
}
