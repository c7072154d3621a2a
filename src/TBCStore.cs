/*
 * Cosmetic store window with three tabs (themes, backgrounds and chip skins), each a panel filled
 * at start with one shelf per product that ShopInformation lists. Unbought products get a buy
 * button chosen by cost type, and shelves alternate between two cover sprites. Theme and
 * background shelves share one ToggleGroup. Chip shelves are checked from every skin in
 * StaticUserData.SkinChips, so several can be on at once. Show with a tab index switches panels,
 * and Close saves the chip selection.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TBCStore : UIWindow
{
    #region Attribute

    [Header("Managers Prefabs")]
    [SerializeField] private GameObject prefabButtonFree;
    [SerializeField] private GameObject prefabButtonCrystal;
    [SerializeField] private GameObject prefabButtonMoney;
    [SerializeField] private GameObject prefabShelf;
    [SerializeField] private GameObject prefabShelfChips;

    [Space]
    [SerializeField] private List<Sprite> coverShelf;

    [Header("Settings")]
    [SerializeField] private List<GameObject> panelStore;
    [SerializeField] private ScrollRect scrollView;

    [SerializeField] private ToggleGroup toggleGroup;

    /// <summary>
    /// Index into panelStore of the tab currently shown; it starts at 0.
    /// </summary>
    private int curOpenTab;

    /// <summary>
    /// Alternation counter for GetCoverShelf, holding 0 or 1.
    /// </summary>
    private int coverStep;

    private List<UIShelfProduct> listShelfTheme = new List<UIShelfProduct>();
    private List<UIShelfProduct> listShelfBackground = new List<UIShelfProduct>();
    private List<UIShelfProductChips> listShelfChips = new List<UIShelfProductChips>();

    #endregion
    #region Unity Methode

    // Start is called before the first frame update
    void Start()
    {
        // Each init builds its shelves only when its list is still empty, so shelves are never
        // duplicated.
        InitUITheme();
        InitUIBackground();
        InitUIChips();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// parm -1 only opens the window and keeps the current tab. Any other index hides the current
    /// panel, shows the new one and rebinds the scroll view content to it. Repeating the current
    /// index does nothing.
    /// </summary>
    public override void Show(int parm = -1)
    {
        if (!IsOpen) {
            base.Show();
        }

        if (parm == -1) { return; }

        if(curOpenTab != parm)
        {
            if (panelStore[curOpenTab].activeSelf)
                panelStore[curOpenTab].SetActive(false);

            curOpenTab = parm;
            ShowTab();
        }       
    }

    #endregion
    #region UI

    public override void Close()
    {
        base.Close();

        // Persists the chip skins chosen while browsing.
        SaveManager.SetSelectSkinChips(StaticUserData.SkinChips);
    }

    public override void UpdateUI()
    {
        // Only the chips tab is refreshed. It checks every shelf whose skin is selected but never
        // unchecks any.
        if(curOpenTab == 2)
        {
            foreach(UIShelfProductChips shelf in listShelfChips)
            {
                if(StaticUserData.SkinChips.Contains(shelf.GetIdSkin))
                {
                    shelf.ToggleCheck(true);
                }
            }
        }
    }

    private void ShowTab()
    {
        panelStore[curOpenTab].SetActive(true);
        // The ScrollRect scrolls one panel at a time, so its content must follow the active tab.
        scrollView.content = panelStore[curOpenTab].GetComponent<RectTransform>();
    }

    private void InitUITheme()
    {
        if (listShelfTheme.Count == 0)
        {
            List<StoreProduct> list = ShopInformation.myAddres.GetAllTheme;
            // Themes are tagged 'T' and go into panel 0; backgrounds below use 'B' and panel 1.
            listShelfTheme.AddRange(InitShelf(list, 'T', 0));
            
            foreach(UIShelfProduct shelf in listShelfTheme)
            {
                if(shelf.GetIdSkin == StaticUserData.SkinThemes)
                {
                    shelf.ToggleCheck(true);
                }
            }
        }
    }

    private void InitUIBackground()
    {
        if (listShelfBackground.Count == 0)
        {
            List<StoreProduct> list = ShopInformation.myAddres.GetAllBackground;
            listShelfBackground.AddRange(InitShelf(list, 'B', 1));

            foreach (UIShelfProduct shelf in listShelfBackground)
            {
                // Backgrounds are matched against the selected background.
                if (shelf.GetIdSkin == StaticUserData.SkinBackground)
                {
                    shelf.ToggleCheck(true);
                }
            }
        }
    }

    /// <summary>
    /// Builds one shelf per product under panelStore[idParent] and tags each product with
    /// typeProduct, so a shelf later knows whether its toggle applies a theme or a background.
    /// Bought items get no buy button. Shelves are returned in product order.
    /// </summary>
    private List<UIShelfProduct> InitShelf(List<StoreProduct> listProduct, char typeProduct, int idParent)
    {
        List<UIShelfProduct> list = new List<UIShelfProduct>();

        foreach (var product in listProduct)
        {
            GameObject shelf = Instantiate(prefabShelf);
            shelf.transform.SetParent(panelStore[idParent].transform);
            // SetParent keeps world scale by default, so localScale is reset to make the shelf
            // match the panel.
            shelf.transform.localScale = Vector3.one;

            UIShelfProduct uiShelf = shelf.GetComponent<UIShelfProduct>();

            product.typeProduct = typeProduct;

            if (product.itemBought)
            {
                uiShelf.Init(product, GetCoverShelf(), toggleGroup);
            }
            else
            {
                uiShelf.Init(product, GetCoverShelf(), GetNewButton(product.TypeCost), toggleGroup);
            }
            list.Add(uiShelf);
        }

        return list;
    }

    private void InitUIChips()
    {
        if (listShelfChips.Count == 0)
        {
            List<StoreProduct> list = ShopInformation.myAddres.GetAllChips;

            foreach (var product in list)
            {
                GameObject shelf = Instantiate(prefabShelfChips);
                shelf.transform.SetParent(panelStore[2].transform);
                shelf.transform.localScale = Vector3.one;

                UIShelfProductChips uiShelf = shelf.GetComponent<UIShelfProductChips>();

                // Chips use 'C' as their product type; the same letter means crystal cost in
                // GetNewButton, and the two are read in different places.
                product.typeProduct = 'C';
                GameObject button = null;

                // button stays null for bought chips, which UIShelfProductChips.Init treats as
                // having no buy button.
                if(product.itemBought == false)
                {
                    button = GetNewButton(product.TypeCost);
                }

                uiShelf.Init(product, GetCoverShelf(), button);

                // Several chip skins can be preselected, unlike themes and backgrounds.
                if (StaticUserData.SkinChips.Contains((Enums.SkinNode)product.idSkin))
                {
                    uiShelf.ToggleCheck(true);
                }

                listShelfChips.Add(uiShelf);
            }            
        }
    }

    /// <summary>
    /// 'F', 'C' and 'M' select the free, crystal and money button prefabs. Any other letter logs an
    /// error and returns null.
    /// </summary>
    private GameObject GetNewButton(char TypeCost)
    {
        switch(TypeCost)
        {
            case 'F':
                return Instantiate(prefabButtonFree);
            case 'C':
                return Instantiate(prefabButtonCrystal);
            case 'M':
                return Instantiate(prefabButtonMoney);
        }

        Debug.LogError("GetNewButton");
        return null;
    }

    /// <summary>
    /// Alternates the two covers: the first call returns coverShelf[0], the next returns
    /// coverShelf[1], and the pattern repeats. The counter is shared by all three tabs, so the
    /// pattern continues from one tab's last shelf into the next tab.
    /// </summary>
    private Sprite GetCoverShelf()
    {
        if (coverStep == 0)
        {
            coverStep++;
            return coverShelf[0];
        }
        else
        {
            coverStep = 0;
            return coverShelf[1];
        }
    }

    #endregion
}
