using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows one panel at a time (by Enums.PanelType) and the windows opened over it, found by the name
/// of their object; the last one opened is on top.
/// </summary>
public class UICore : MonoBehaviour
{
    public static UICore myAddres;
    public static Enums.PanelType currentOpenPanel;

    /// <summary>
    /// Set while the shop is open to buy rotations after RotationsGameOver.
    /// </summary>
    [HideInInspector] public bool isBuyRotation;

    [SerializeField] private List<UIPanelWindow> listPanel;
    [SerializeField] private List<UIWindow> listWindow;

    private List<UIWindow> listOpenWindow = new List<UIWindow>();

    public bool IsWindowOpen
    {
        get { return listOpenWindow.Count > 0; }
    }

    public bool IsWindowOpenGameOver
    {
        get
        {
            foreach (UIWindow window in listOpenWindow)
                if (window.name == "GameOver" || window.name == "RotationsGameOver" || window.name == "NetEndGame")
                    return true;
            return false;
        }
    }

    void Awake()
    {
        myAddres = this;
    }

    void Start()
    {
        ShowPanel(Enums.PanelType.MainMenu);
    }

    #region Panels and windows

    /// <summary>
    /// Closes every window, then shows the panel and hides the others.
    /// </summary>
    public void ShowPanel(Enums.PanelType panelType)
    {
        CloseAllWindows();

        currentOpenPanel = panelType;
        for (int i = 0; i < listPanel.Count; i++)
        {
            if (i == (int)panelType)
                listPanel[i].Show();
            else
                listPanel[i].Hide();
        }
        UIUpdate();
    }

    public void WindowOpen(string nameWindow, int parm = -1)
    {
        UIWindow window = listWindow.Find(w => w.name == nameWindow);
        window.Show(parm);
        if (!listOpenWindow.Contains(window))
            listOpenWindow.Add(window);
    }

    /// <summary>
    /// Closes the window on top.
    /// </summary>
    public void WindowClose()
    {
        if (IsWindowOpen)
            listOpenWindow[listOpenWindow.Count - 1].Close();
    }

    /// <summary>
    /// Called by each window once it is hidden. When the shop closes after rotations were bought for
    /// a game stopped by RotationsGameOver, that game goes on with its figures.
    /// </summary>
    public void WindowClosed(UIWindow window)
    {
        listOpenWindow.Remove(window);

        // Closed while still searching (by Escape or another panel), the search stops as Cancel stops it.
        if (window.name == "WaitingConnection" && NetGame.myAddres.IsSearch)
            Button_Disconnected();

        if (isBuyRotation && window.name == "Shop" && StaticUserData.Rotation > 0)
        {
            Generator.GetInstance().ShowFigureGroup();
            SaveManager.GetInstance().SM_setMapReserv(Core.GetModeGame);
            SaveManager.GetInstance().SM_setFigureReserv(Core.GetModeGame);
        }
    }

    void CloseAllWindows()
    {
        while (IsWindowOpen)
            WindowClose();
    }

    /// <summary>
    /// Refreshes the shown panel and the open windows.
    /// </summary>
    public void UIUpdate()
    {
        listPanel[(int)currentOpenPanel].UpdateUI();
        foreach (UIWindow window in listOpenWindow.ToArray())
            window.UpdateUI();
    }

    public void OpenModeGame()
    {
        WindowOpen("ModeGame");
    }

    public void OpenWindow_Shop(int tab)
    {
        WindowOpen("Shop", tab);
    }

    public void OpenWindow_Store()
    {
        WindowOpen("Store");
    }

    #endregion

    #region Buttons

    /// <summary>
    /// Starts a single-player game of that mode (Enums.ModeGame); with no heart left NotEnoughHeart
    /// opens instead.
    /// </summary>
    public void Button_PlayMode(int mode)
    {
        if (StaticUserData.Heart == 0)
        {
            WindowOpen("NotEnoughHeart");
            return;
        }

        // The mode is set first, so the panel shows the best score of this mode.
        Core.GetInstance().PlayGame((Enums.ModeGame)mode);
        ShowPanel(Enums.PanelType.SinglePlayer);
    }

    /// <summary>
    /// The same mode again on a new board, with no heart used.
    /// </summary>
    public void Button_Retry()
    {
        CloseAllWindows();
        Core.GetInstance().Retry();
        UIUpdate();
    }

    /// <summary>
    /// From RotationsGameOver: the shop opens on its rotation tab.
    /// </summary>
    public void Button_BuyRotations()
    {
        WindowClose();
        isBuyRotation = true;
        OpenWindow_Shop(2);
    }

    /// <summary>
    /// The pause's menu button: QuitGame asks first whether to leave the game.
    /// </summary>
    public void Button_BackToMenu()
    {
        WindowOpen("QuitGame", -1);
    }

    /// <summary>
    /// From a game: it is stopped (a net game leaves its room) and the main menu shown. From the main
    /// menu: the app quits.
    /// </summary>
    public void Button_BackToMenuConfirmed()
    {
        if (!Core.IsGame)
        {
            Application.Quit();
            return;
        }

        if (Core.IsNetGame)
            NetGame.myAddres.Disconnect();
        Core.GetInstance().StopGame();
        ShowPanel(Enums.PanelType.MainMenu);
    }

    public void Button_Connect()
    {
        WindowOpen("WaitingConnection");
        NetGame.myAddres.Connect();
    }

    public void Button_Disconnected()
    {
        NetGame.myAddres.Disconnect();
    }

    /// <summary>
    /// After a net game: it is stopped and a new opponent searched for; with no heart left
    /// NotEnoughHeart opens instead.
    /// </summary>
    public void Button_NewPlayerSearch()
    {
        if (StaticUserData.Heart == 0)
        {
            WindowOpen("NotEnoughHeart");
            return;
        }

        Core.GetInstance().StopGame();
        ShowPanel(Enums.PanelType.MainMenu);
        WindowOpen("WaitingConnection");
        NetGame.myAddres.NewPlayerSearch();
    }

    #endregion
}
