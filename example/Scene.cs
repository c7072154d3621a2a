/*
 * Builds the whole game scene in code before play begins, wiring each component's serialized
 * fields by name through Set, which reaches private fields and walks base classes. Build creates
 * an inactive Prefabs root for templates, a tagged main camera, the services, the board, the three
 * panels and the windows, then hands the panels and windows to a UICore and wires a NetGame
 * object. Order matters: BuildShop reads the ShopInformation made in BuildServices, and NetGame
 * looks up PanelMultiPlayer/BonusBar by path, so the panels must exist first. Sprites, clips and
 * curves are bare objects named for what they stand for, which is what Host.Show prints.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scene, built in code with every serialized field set as the editor would have saved
/// it. Art and sound are blank placeholders named by what they show.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Each name becomes a SoundStruct holding an empty AudioClip with the same name.
    /// </summary>
    private static readonly string[] SoundNames = { "Button", "Tab", "Buy", "FigurePut", "GameOver" };

    /// <summary>
    /// Parent of every template built here; it is set inactive, so the templates under it are never
    /// active in the hierarchy.
    /// </summary>
    private static Transform prefabs;

    public static void Build()
    {
        prefabs = new GameObject("Prefabs").transform;
        prefabs.gameObject.SetActive(false);

        // Tagged MainCamera so Camera.main finds it, as Host.Drag needs for its screen points.
        GameObject camera = new GameObject("Main Camera", typeof(Camera));
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0f, 0f, -10f);

        // Services come first because BuildShop looks up the ShopInformation created there.
        BuildServices();
        FigureGroup netFigure = BuildBoard();
        // Panels are built before NetGame, whose bonus bar is found by path under
        // PanelMultiPlayer.
        List<UIPanelWindow> panels = BuildPanels();
        List<UIWindow> windows = BuildWindows();
        // The panel list order is the order Host.Show indexes by UICore.currentOpenPanel.
        Add<UICore>(new GameObject("UICore"), "listPanel", panels, "listWindow", windows);

        GameObject netGame = new GameObject("NetGame", typeof(PhotonView));
        // panels[2] is PanelMultiPlayer, the third panel BuildPanels returns; netFigure is the
        // opponent's slot returned by BuildBoard.
        Add<NetGame>(netGame,
            "rewardsGameOver", new RewardsForGame { crystal = 1 },
            "rewardsVictory", new RewardsForGame { heart = 1, crystal = 5, rotation = 1 },
            "netFigure", netFigure,
            "panelMultiPlayer", panels[2],
            "bonusBar", Host.Find("PanelMultiPlayer/BonusBar").GetComponent<ProgressBarBonus>());
    }

    #region Helpers

    /// <summary>Sets fields by name, as the editor's serialization does, private ones too.</summary>
    static T Set<T>(T target, params object[] fields)
    {
        // fields holds name, value pairs: Set(x, "a", 1, "b", 2) sets a to 1 and b to 2; an odd
        // count runs past the end of the array.
        for (int i = 0; i < fields.Length; i += 2)
        {
            FieldInfo field = null;
            // Climbs BaseType until some class declares the field; a name no class declares leaves
            // t null after object, and the next GetField call throws.
            for (Type t = target.GetType(); field == null; t = t.BaseType)
                field = t.GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // SetValue throws when the value's type does not fit the field.
            field.SetValue(target, fields[i + 1]);
        }
        return target;
    }

    /// <summary>
    /// Adds the component, then sets its fields, and returns it so calls can nest as field values.
    /// </summary>
    static T Add<T>(GameObject go, params object[] fields) where T : Component
    {
        return Set(go.AddComponent<T>(), fields);
    }

    static GameObject Make(string name, Transform parent, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        if (parent != null)
            go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>
    /// Made with RectTransform first, so UI components added after it sit on a rect-based object.
    /// </summary>
    static GameObject UI(string name, Transform parent, params Type[] components)
    {
        GameObject go = Make(name, parent, typeof(RectTransform));
        foreach (Type type in components)
            go.AddComponent(type);
        return go;
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        Text label = UI(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Sprite Art(string name)
    {
        // A sprite with only a name, which is what Host.Show prints for the background and theme.
        return new Sprite { name = name };
    }

    /// <summary>
    /// Deactivates and returns the same object, so it can wrap a creation call in place.
    /// </summary>
    static GameObject Inactive(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    static AnimationCurve Curve(float from, float to)
    {
        // Two keys: from at time 0 and to at time 1.
        return new AnimationCurve(new Keyframe(0f, from), new Keyframe(1f, to));
    }

    #endregion

    #region Services

    static void BuildServices()
    {
        new GameObject("SaveManager", typeof(SaveManager));
        new GameObject("AdMob", typeof(GoogleAdMobManager));

        GameObject graphics = new GameObject("GraphicsResources");
        List<SkinsData> chips = new List<SkinsData>();
        // One chip skin per SkinNode value, its four color sprites named like "<skin>/red".
        foreach (Enums.SkinNode skin in Enum.GetValues(typeof(Enums.SkinNode)))
            chips.Add(new SkinsData { skinNode = skin, red_sp = Art(skin + "/red"), blue_sp = Art(skin + "/blue"),
                yellow_sp = Art(skin + "/yellow"), green_sp = Art(skin + "/green") });
        List<SkinsGraphics> themes = new List<SkinsGraphics>(), backgrounds = new List<SkinsGraphics>();
        // Each SkinGraphics value gets both a theme and a background entry, so the two lists line
        // up by index.
        foreach (Enums.SkinGraphics skin in Enum.GetValues(typeof(Enums.SkinGraphics)))
        {
            themes.Add(new SkinsGraphics { idSkin = skin, imagePreview = Art("theme " + skin) });
            backgrounds.Add(new SkinsGraphics { idSkin = skin, imagePreview = Art("background " + skin) });
        }
        Add<GraphicsResources>(graphics, "listSkinDatas", chips, "listSkinTheme", themes, "listSkinBackground", backgrounds,
            "center_sp", Art("grey"), "empty_sp", Art("empty"), "color_green", new Color(0.3f, 0.8f, 0.3f),
            "color_blue", new Color(0.3f, 0.5f, 1f), "color_yellow", new Color(1f, 0.9f, 0.2f), "color_red", new Color(1f, 0.3f, 0.3f));

        GameObject sound = new GameObject("SoundController", typeof(AudioSource));
        List<SoundStruct> sounds = new List<SoundStruct>();
        foreach (string name in SoundNames)
            sounds.Add(new SoundStruct { name = name, sound = new AudioClip { name = name } });
        Add<SoundController>(sound, "listSound", sounds, "audioSource", sound.GetComponent<AudioSource>());

        // Store(9) gives chips one entry fewer than themes and backgrounds.
        Add<ShopInformation>(new GameObject("ShopInformation"),
            "listHeart", Shop(10, 1, "hearts_unlimited"),
            "listCrystal", Shop(3, 2, "crystals_100", "crystals_300", "crystals_1000"),
            "listRotate", Shop(2, 3, "rotations_20"),
            "listTheme", Store(10), "listBackground", Store(10), "listChips", Store(9));
    }

    /// <summary>One product free (for an ad), one for crystals, then those for money.</summary>
    static List<ShopProduct> Shop(int costInCrystal, int howMany, params string[] idMoney)
    {
        // Entry 0 is the free product, entry 1 the crystal product; money products follow from
        // entry 2, which BuildShop relies on to place its FirstBuy labels.
        List<ShopProduct> list = new List<ShopProduct>
        {
            new ShopProduct { idPurchase = "free", howMany = 1 },
            new ShopProduct { idPurchase = string.Empty, costInCrystal = costInCrystal, howMany = howMany }
        };
        foreach (string id in idMoney)
            list.Add(new ShopProduct { idPurchase = id, howMany = int.TryParse(id.Substring(id.IndexOf('_') + 1), out int n) ? n : 1 });
        return list;
    }

    /// <summary>List index = skin id: the first owned, the next two free, the others for as many
    /// crystals as their id.</summary>
    static List<StoreProduct> Store(int count)
    {
        List<StoreProduct> list = new List<StoreProduct>();
        // Store(10): index 0 owned and free, 1 and 2 free, 3 to 9 cost 3 to 9 crystals; idSkin is
        // the index cast to SkinGraphics, chips included.
        for (int i = 0; i < count; i++)
            list.Add(new StoreProduct { idSkin = (Enums.SkinGraphics)i, itemBought = i == 0, costInCrystal = i < 3 ? 0 : i });
        return list;
    }

    #endregion

    #region Board

    /// <summary>Core with its backgrounds and net walls, the Generator with the node template and the
    /// figure slots. Returns the fourth slot, the opponent's.</summary>
    static FigureGroup BuildBoard()
    {
        GameObject core = new GameObject("Core");
        // The multiplayer backdrop starts inactive, as do the net walls below.
        GameObject multi = Inactive(Make("MultiPlayer", core.transform));
        SpriteRenderer backgroundRenderer = Sprite("Background", core.transform), themeRenderer = Sprite("Theme", core.transform);
        backgroundRenderer.sprite = Art("Graphic/Background/1");
        themeRenderer.sprite = Art("Graphic/Theme/1");
        // BackgroundSettings is a plain object, so it is made with new and filled by Set rather
        // than added as a component.
        BackgroundSettings background = Set(new BackgroundSettings(), "rendererBackground", backgroundRenderer,
            "rendererSPTheme", themeRenderer, "objMultiPlayer", multi,
            "rendererMPTheme", new List<SpriteRenderer> { Sprite("Theme1", multi.transform), Sprite("Theme2", multi.transform) },
            "rendererMPFild", new List<SpriteRenderer> { Sprite("Field1", multi.transform), Sprite("Field2", multi.transform) });
        GameObject walls = Inactive(Make("NetWalls", core.transform, typeof(SpriteRenderer)));
        Add<Core>(core, "background", background, "netWalls", walls.transform);

        GameObject generator = new GameObject("Generator");
        GameObject map = Make("Map", generator.transform);
        // Generator/Night starts inactive; Host.Show prints "night" when it is active.
        GameObject night = Inactive(Make("Night", generator.transform, typeof(SpriteRenderer)));
        Add<AnimationLightShow>(night, "animCurve", Curve(0f, 0.6f), "lenghtAnim", 1f);

        // Score text and line effect are templates under the inactive Prefabs root.
        GameObject scoreText = Make("ScoreText", prefabs, typeof(TextMesh), typeof(MeshRenderer));
        Add<ScoreTxtMeshAnimation>(scoreText);
        Add<SortLayerText>(scoreText, "sortingOrder", 10, "sortingLayerName", "UI");
        GameObject lineEffect = Make("LineEffect", prefabs, typeof(ParticleSystem));
        Add<FXAutoDestroy>(lineEffect);

        // The three player slots sit at y = -3.6 and hide at y = -8, spaced 1.6 apart in x.
        Add<Generator>(generator, "prefabNode", NodeTemplate(), "parentMap", map.transform,
            "prefabScoreText", scoreText, "prefabLineEffect", lineEffect, "nightSprite", night,
            "figure_group_left", Slot("FigureLeft", generator.transform, new Vector3(-1.6f, -3.6f, 0f), -8f),
            "figure_group_bottom", Slot("FigureBottom", generator.transform, new Vector3(0f, -3.6f, 0f), -8f),
            "figure_group_right", Slot("FigureRight", generator.transform, new Vector3(1.6f, -3.6f, 0f), -8f));
        // The fourth slot, not stored on the Generator, sits at y = 3.6 and hides above at y = 8;
        // it is returned for NetGame's netFigure.
        return Slot("FigureNet", generator.transform, new Vector3(0f, 3.6f, 0f), 8f);
    }

    static SpriteRenderer Sprite(string name, Transform parent)
    {
        return Make(name, parent, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
    }

    /// <summary>A board cell: its collider on layer 8, its explosion and show animations.</summary>
    static GameObject NodeTemplate()
    {
        // The node template lives under Prefabs, so the template itself is never active.
        GameObject go = Make("Node", prefabs, typeof(SpriteRenderer), typeof(BoxCollider2D));
        go.layer = 8;
        // The collider is one cell step wide and high, so neighbouring cells tile without gaps.
        go.GetComponent<BoxCollider2D>().size = new Vector2(FieldConst.xOffset, FieldConst.yOffset);
        go.GetComponent<SpriteRenderer>().sprite = Art("empty");
        Node node = Add<Node>(go, "rend", go.GetComponent<SpriteRenderer>(), "sp_fishka_fake", Sprite("Fake", go.transform));
        // Both animations point at the same Node; the explosion curve goes 1 to 0, the show curve
        // 0 to 1.
        Add<AnimationNodeExplosion>(go, "animCurvePutIn", Curve(1f, 0f), "currentNode", node, "lenghtAnim", 1f);
        Add<AnimationNodeShow>(go, "animCurvePutIn", Curve(0f, 1f), "currentNode", node, "lenghtAnim", 1f);
        return go;
    }

    /// <summary>A figure slot with its pool of nine elements, hidden below (or above) the screen.</summary>
    static FigureGroup Slot(string name, Transform parent, Vector3 initPosition, float hideY)
    {
        GameObject go = Make(name, parent, typeof(BoxCollider2D));
        Vector3 hide = new Vector3(initPosition.x, hideY, 0f);
        // The slot starts at its hidden position; initPosition is only stored for FigureGroup.
        go.transform.position = hide;
        List<Transform> pool = new List<Transform>();
        // Nine pooled elements per slot, all inactive, each scaled to 0.6.
        for (int i = 0; i < 9; i++)
        {
            GameObject element = Inactive(Make("Element", go.transform, typeof(SpriteRenderer)));
            element.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            SpriteRenderer fake = Sprite("Fake", element.transform);
            // Alpha 0, so the fake sprite starts fully transparent.
            fake.color = new Color(1f, 1f, 1f, 0f);
            Add<Node>(element, "rend", element.GetComponent<SpriteRenderer>(), "sp_fishka_fake", fake);
            // The put animation curve runs from 0.7 to 0.6, ending at the elements' resting scale.
            Add<AnimationFigurePut>(element, "animCurvePutIn", Curve(0.7f, 0.6f), "lenghtAnim", 1f);
            pool.Add(element.transform);
        }
        return Add<FigureGroup>(go, "hidePosition", hide, "initPosition", initPosition, "listBufferElements", pool);
    }

    #endregion

    #region Panels

    static HeartLabel Hearts(string name, Transform parent)
    {
        GameObject go = UI(name, parent);
        // Number and Time labels are children of the heart object.
        return Add<HeartLabel>(go, "labelNumber", Label("Number", go.transform), "labelTime", Label("Time", go.transform));
    }

    static ButtonRotate Rotate(Transform parent)
    {
        GameObject go = UI("Rotate", parent);
        return Add<ButtonRotate>(go, "labelRotation", Label("Count", go.transform));
    }

    /// <summary>MainMenu, PanelSinglePlayer, PanelMultiPlayer: in the order of Enums.PanelType.</summary>
    static List<UIPanelWindow> BuildPanels()
    {
        // Only MainMenu starts active; the single and multiplayer panels are created inactive.
        GameObject main = UI("MainMenu", null);
        GameObject sound = UI("Sound", main.transform, typeof(Image));
        Add<UpdateSoundSwitchButton>(sound, "spr", sound.GetComponent<Image>(), "SoundON", Art("sound on"), "SoundOFF", Art("sound off"));
        MainMenu mainMenu = Add<MainMenu>(main, "labelHeart", Hearts("Hearts", main.transform),
            "labelCrystal", Label("Crystals", main.transform), "labelRotate", Label("Rotations", main.transform));

        GameObject single = Inactive(UI("PanelSinglePlayer", null));
        PanelSinglePlayer panelSingle = Add<PanelSinglePlayer>(single, "labelCrystal", Label("Crystals", single.transform),
            "labelScore", Label("Score", single.transform), "labelBestScore", Label("BestScore", single.transform),
            "buttonRotate", Rotate(single.transform));

        GameObject multi = Inactive(UI("PanelMultiPlayer", null));
        List<Text> names = new List<Text>(), scores = new List<Text>(), times = new List<Text>();
        // Player1 and Player2 each get Name, Score and Time labels; index 0 of each list belongs
        // to Player1.
        for (int id = 1; id <= 2; id++)
        {
            Transform player = UI("Player" + id, multi.transform).transform;
            names.Add(Label("Name", player));
            scores.Add(Label("Score", player));
            times.Add(Label("Time", player));
        }
        GameObject bar = UI("BonusBar", multi.transform, typeof(Image));
        Add<ProgressBarBonus>(bar, "bar", bar.GetComponent<Image>());
        GameObject bonus = UI("Bonus", multi.transform, typeof(Image));
        // UINetGameScore is a plain object filled by Set, like BackgroundSettings.
        PanelMultiPlayer panelMulti = Add<PanelMultiPlayer>(multi,
            "playerUISettings", Set(new UINetGameScore(), "labelNickName", names, "labelScore", scores),
            "bonusBar", bar.GetComponent<ProgressBarBonus>(), "buttonRotate", Rotate(multi.transform),
            "imageCountBonus", bonus.GetComponent<Image>(), "textCountBonus", Label("Count", bonus.transform),
            "LabelTravelTime", times);

        // This order is MainMenu, single, multi, the order UICore receives and Host.Show relies
        // on.
        return new List<UIPanelWindow> { mainMenu, panelSingle, panelMulti };
    }

    #endregion

    #region Windows

    static T Window<T>(string name, string title, params object[] fields) where T : UIWindow
    {
        // Every window starts inactive as a root object, which is how Host.Show finds windows
        // among the roots.
        GameObject go = Inactive(UI(name, null));
        // A null title adds no Title label.
        if (title != null)
            Label("Title", go.transform, title);
        return Add<T>(go, fields);
    }

    static List<UIWindow> BuildWindows()
    {
        // Windows that need more than a title are built after this list and appended to it.
        List<UIWindow> windows = new List<UIWindow>
        {
            Window<UIWindow>("ModeGame", "Choose a mode: 0 classic, 1 breake, 2 day and night, 3 bark beetle, 4 teleport"),
            BuildShop(),
            BuildStore(),
            Window<UIWindow>("GameOver", "Game over"),
            Window<UIWindow>("RotationsGameOver", "Only a turned figure fits, and no rotations are left"),
            Window<WindowNotEnoughHeart>("NotEnoughHeart", "Not enough hearts"),
            Window<UIWindow>("NotEnoughCristals", "Not enough crystals"),
            BuildNetEndGame()
        };

        UIWindow quit = Window<WindowQuitGame>("QuitGame", null, "qgTitle", "Quit the game?", "qgText", "The game is left",
            "qaTitle", "Quit?", "qaText", "The app is closed");
        // Windows built with a null title get their own Title and Text labels here.
        Set(quit, "labelTitle", Label("Title", quit.transform), "labelText", Label("Text", quit.transform));
        windows.Add(quit);

        UIWindow pause = Window<WindowPause>("Pause", "Pause");
        Set(pause, "buttonRestart", UI("Restart", pause.transform, typeof(Button)).GetComponent<Button>(),
            "buttonTheme", UI("Store", pause.transform, typeof(Button)).GetComponent<Button>());
        windows.Add(pause);

        UIWindow net = Window<NetSettings>("NetSettings", "Play with another player");
        InputField nick = UI("NickName", net.transform, typeof(InputField)).GetComponent<InputField>();
        // A persistent listener calls UpdateUI on NetSettings each time the nickname text changes.
        nick.onValueChanged.AddPersistentListener(net, "UpdateUI");
        Set(net, "nickName", nick, "buttonPlayerSearch", UI("Search", net.transform, typeof(CanvasGroup)).GetComponent<CanvasGroup>());
        windows.Add(net);

        UIWindow waiting = Window<WaitingConnection>("WaitingConnection", null);
        // The CanvasGroup is added before Set reads it back with GetComponent.
        waiting.gameObject.AddComponent<CanvasGroup>();
        Set(waiting, "label", Label("Label", waiting.transform), "canvasGroup", waiting.GetComponent<CanvasGroup>());
        windows.Add(waiting);
        return windows;
    }

    static string Describe(ShopProduct product, string what)
    {
        // IsFree is tested before the id, so the free product always reads as an ad.
        if (product.IsFree)
            return string.Format("{0} +{1}: watch an ad", what, product.howMany);
        // A non-empty id means a money product: "crystals_100: buy in the store".
        if (product.idPurchase != string.Empty)
            return string.Format("{0}: buy in the store", product.idPurchase);
        // Otherwise the crystal product: Shop(3, 2, ...) reads "crystals +2: 3 crystals".
        return string.Format("{0} +{1}: {2} crystals", what, product.howMany, product.costInCrystal);
    }

    /// <summary>Tabs 0 hearts, 1 crystals, 2 rotations, each listing its products.</summary>
    static UIWindow BuildShop()
    {
        GameObject go = Inactive(UI("Shop", null));
        // Takes the first ShopInformation, so BuildServices must already have run.
        ShopInformation shop = Engine.FindAll<ShopInformation>()[0];
        List<Text> counts = new List<Text>();
        List<GameObject> panels = new List<GameObject>(), firstBuy = new List<GameObject>();
        string[] tabs = { "Hearts", "Crystals", "Rotations" };
        List<ShopProduct>[] products = { shop.listHeart, shop.listCrystal, shop.listRotate };
        for (int tab = 0; tab < 3; tab++)
        {
            GameObject panel = Inactive(UI(tabs[tab], go.transform));
            counts.Add(Label("Count", panel.transform));
            for (int i = 0; i < products[tab].Count; i++)
            {
                GameObject product = Label("Product" + i, panel.transform, Describe(products[tab][i], tabs[tab].ToLower())).gameObject;
                // Only the crystal tab's money products, from index 2 on, get a FirstBuy note.
                if (tab == 1 && i > 1)
                    firstBuy.Add(Label("FirstBuy", product.transform, "twice as many on the first buy").gameObject);
            }
            panels.Add(panel);
        }
        // The unlimited label sits in the hearts tab and starts hidden.
        GameObject unlimited = Inactive(Label("Unlimited", panels[0].transform, "unlimited").gameObject);
        return Add<HCRShop>(go, "labelTopHeart", Hearts("TopHearts", go.transform),
            "labelTopCrystal", Label("TopCrystals", go.transform), "labelTopRotate", Label("TopRotations", go.transform),
            "labelHeart", counts[0], "labelUnlimited", unlimited, "labelCrystal", counts[1], "labelRotate", counts[2],
            "panelHeart", panels[0], "panelCrystal", panels[1], "panelRotate", panels[2], "listFirstBuy", firstBuy);
    }

    static GameObject BuyButton(string name)
    {
        // Buy buttons are templates under Prefabs, each with a Cost label.
        GameObject go = UI(name, prefabs);
        Add<ButtonBuy>(go, "costLabel", Label("Cost", go.transform));
        return go;
    }

    /// <summary>Tabs 0 themes, 1 backgrounds, 2 chips, chosen by the toggles under Store/Tabs.</summary>
    static UIWindow BuildStore()
    {
        GameObject go = Inactive(UI("Store", null, typeof(ScrollRect)));

        GameObject shelf = UI("Shelf", prefabs, typeof(Image));
        Toggle toggle = Inactive(UI("Toggle", shelf.transform, typeof(Toggle))).GetComponent<Toggle>();
        // The shelf template's toggle starts inactive and calls ClickToggle on its UIShelfProduct
        // when its value changes.
        toggle.onValueChanged.AddPersistentListener(Add<UIShelfProduct>(shelf, "imgCover", shelf.GetComponent<Image>(),
            "imgPreview", UI("Preview", shelf.transform, typeof(Image)).GetComponent<Image>(),
            "parentButton", UI("Buy", shelf.transform).transform, "buttonToggle", toggle), "ClickToggle");

        GameObject chips = UI("ShelfChips", prefabs, typeof(Image));
        List<Image> previews = new List<Image>();
        List<GameObject> locks = new List<GameObject>();
        // The chip shelf has four previews and four locks, paired by index.
        for (int i = 0; i < 4; i++)
        {
            previews.Add(UI("Preview" + i, chips.transform, typeof(Image)).GetComponent<Image>());
            locks.Add(UI("Lock" + i, chips.transform));
        }
        Toggle chipToggle = Inactive(UI("Toggle", chips.transform, typeof(Toggle))).GetComponent<Toggle>();
        chipToggle.onValueChanged.AddPersistentListener(Add<UIShelfProductChips>(chips, "imgCover", chips.GetComponent<Image>(),
            "imgPreview", previews, "lockPreview", locks, "parentButton", UI("Buy", chips.transform).transform,
            "buttonToggle", chipToggle), "ClickToggle");

        List<GameObject> panels = new List<GameObject>();
        GameObject tabs = UI("Tabs", go.transform, typeof(ToggleGroup));
        string[] names = { "Themes", "Backgrounds", "Chips" };
        for (int tab = 0; tab < 3; tab++)
        {
            GameObject panel = UI(names[tab], go.transform);
            // Only the first tab's panel stays active; the others start inactive.
            panels.Add(tab == 0 ? panel : Inactive(panel));
            // m_IsOn is set as a field, not through isOn, and before the listener is added, so the
            // first tab starts on without calling ToggleClick.
            Toggle tabToggle = Set(UI(names[tab], tabs.transform, typeof(Toggle)).GetComponent<Toggle>(),
                "group", tabs.GetComponent<ToggleGroup>(), "m_IsOn", tab == 0);
            tabToggle.onValueChanged.AddPersistentListener(Add<TabControl>(tabToggle.gameObject, "windowObject", go, "idTab", tab), "ToggleClick");
        }
        // The scroll view starts on the themes panel.
        go.GetComponent<ScrollRect>().content = (RectTransform)panels[0].transform;

        return Add<TBCStore>(go, "prefabButtonFree", BuyButton("ButtonFree"), "prefabButtonCrystal", BuyButton("ButtonCrystal"),
            "prefabButtonMoney", BuyButton("ButtonMoney"), "prefabShelf", shelf, "prefabShelfChips", chips,
            "coverShelf", new List<Sprite> { Art("cover 0"), Art("cover 1") }, "panelStore", panels,
            "scrollView", go.GetComponent<ScrollRect>(), "toggleGroup", UI("ShelfGroup", go.transform, typeof(ToggleGroup)).GetComponent<ToggleGroup>());
    }

    static UIWindow BuildNetEndGame()
    {
        GameObject go = Inactive(UI("NetEndGame", null));
        Transform opponent = UI("Opponent", go.transform).transform;
        // The bonus panel starts hidden; its button holds a curve from 1 to 1.3.
        GameObject bonus = Inactive(UI("Bonus", go.transform));
        Add<ButtonNetEGBonus>(UI("Button", bonus.transform), "clickObject", go, "animCurve", Curve(1f, 1.3f));
        GameObject reward = UI("Reward", go.transform);
        // PanelReward is a plain object whose three reward entries come from Reward.
        PanelReward panelReward = Set(new PanelReward(), "labelHeart", Reward("Hearts", reward.transform),
            "labelCrystal", Reward("Crystals", reward.transform), "labelRotate", Reward("Rotations", reward.transform));
        return Add<WindowNetEndGame>(go, "netPlayerResultGame", Label("Result", opponent), "netPlayerLabelNick", Label("Nick", opponent),
            "netPlayerLabelScore", Label("Score", opponent), "labelResultGame", Label("Result", go.transform),
            "scoreLocalPlayer", Label("Score", go.transform), "panelBonus", bonus,
            "panelRewardTransform", reward.transform, "panelReward", panelReward);
    }

    static PanelReward.LabelReward Reward(string name, Transform parent)
    {
        // Each reward holder starts inactive, with its number label as a child.
        GameObject go = Inactive(UI(name, parent));
        return new PanelReward.LabelReward { objectLabel = go, numberLabel = Label("Number", go.transform) };
    }

    #endregion
}
