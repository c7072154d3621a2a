/*
 * Store shelf for one theme or background product that shows a cover and a preview. It hosts a buy
 * button while the product is unbought and a toggle once bought. The toggle applies the skin
 * through Core's background object. Unbought shelves show the preview at 30% alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIShelfProduct : MonoBehaviour
{
    [SerializeField] private Image imgCover;
    [SerializeField] private Image imgPreview;
    [SerializeField] private Transform parentButton;
    [SerializeField] private Toggle buttonToggle;

    private GameObject buyButton;

    private StoreProduct infoProduct;

    public Enums.SkinGraphics GetIdSkin { get { return infoProduct.idSkin; } }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// The preview comes from GraphicsResources by product type and skin id. For bought items the
    /// preview becomes opaque and the selection toggle appears. Otherwise the toggle keeps its
    /// prefab state.
    /// </summary>
    public void Init(StoreProduct product, Sprite cover, ToggleGroup toggleGroup)
    {
        infoProduct = product;

        imgCover.sprite = cover;
        imgPreview.sprite = GraphicsResources.myAddres.GetSkinePreview(product.typeProduct, infoProduct.idSkin);

        buttonToggle.group = toggleGroup;

        if (infoProduct.itemBought)
        {
            imgPreview.color = Color.white;
            buttonToggle.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Overload for unbought products that places the button at the shelf's button anchor and wires
    /// ButtonBuy to this shelf with the cost text. It dims the preview before running the shared
    /// Init, which overrides the dimming only when itemBought is true.
    /// </summary>
    public void Init(StoreProduct product, Sprite cover, GameObject button, ToggleGroup toggleGroup)
    {
        buyButton = button;
        buyButton.transform.SetParent(parentButton);
        buyButton.transform.localPosition = Vector3.zero;
        buyButton.transform.localScale = Vector3.one;
        buyButton.GetComponent<ButtonBuy>().Init(gameObject, product.CostString);

        imgPreview.color = new Color(1, 1, 1, 0.3f);
        Init(product, cover, toggleGroup);
    }

    /// <summary>
    /// Reads itemBought after a purchase attempt; if the product is still unbought nothing changes
    /// and the buy button stays.
    /// </summary>
    public void UpdateUI()
    {
        if (infoProduct.itemBought)
        {
            imgPreview.color = Color.white;
            buttonToggle.gameObject.SetActive(true);
            if (buyButton != null) { buyButton.SetActive(false); }
        }
    }



    public void ClickToggle(bool isOn)
    {
        if (isOn)
        {
            // 'T' applies a theme and 'B' a background, and other types do nothing. Only the
            // turn-on event applies a skin.
            switch(infoProduct.typeProduct)
            {
                case 'T':
                    Core.myAddres.Background.SetTheme(infoProduct.idSkin);
                    break;
                case 'B':
                    Core.myAddres.Background.SetBackground(infoProduct.idSkin);
                    break;
            }
        }
    }

    public void ToggleCheck(bool isOn)
    {
        buttonToggle.isOn = isOn;
    }

    public void BuyButtonClick()
    {
        // UpdateUI then checks itemBought on this shelf's product to decide whether to switch to
        // the bought state.
        ShopInformation.myAddres.BuyInStore(infoProduct.typeProduct, (int)infoProduct.idSkin);
        UpdateUI();
    }
}
