/*
 * Coordinates one game session for the scene and is reached through a static reference set in
 * Awake. Start loads saved user data, applies any non-default background and theme skins, and
 * creates YManager. PlayGame, Retry, StopGame, GameOver and MissingRotations run the Generator,
 * SaveManager, ad banner and UI in a fixed order for each stage of a round. The chosen mode lives
 * in a static field that the rest of the session reads through GetModeGame. AddScore raises the
 * active mode's best score and saves it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Core : MonoBehaviour
{
	/// <summary>
	/// Awake sets this and the private instance field to the same object, so GetInstance and
	/// myAddres return the same Core.
	/// </summary>
	public static Core myAddres = null;

    [SerializeField]
    private BackgroundSettings background;
    [SerializeField]
    private Transform netWalls;

    /// <summary>
    /// Static and private, so only this class writes it, and only PlayGame does; Retry, StopGame,
    /// GameOver and the save calls reuse whatever mode the last PlayGame stored.
    /// </summary>
    private static Enums.ModeGame curGameModes;

    public BackgroundSettings Background {
        get{ return background; }
    }

	static Core instance;


	public static Enums.ModeGame GetModeGame{
		get{
				return curGameModes;
			}
	}

	/// <summary>
	/// Depends only on which panel is open, so it stays true while the game-over or pause window is
	/// shown over a game panel.
	/// </summary>
	public static bool IsGame{
		get{
				if (UICore.currentOpenPanel == Enums.PanelType.SinglePlayer || UICore.currentOpenPanel == Enums.PanelType.MultiPlayer)
					return true;
				return false;
		   }
	}

	public static bool IsNetGame{
		get{
				if (UICore.currentOpenPanel == Enums.PanelType.MultiPlayer)
					return true;
				return false; 
		}
	}

    public static bool IsGameOver
    {
        get{
                return UICore.myAddres.IsWindowOpenGameOver;
        }
    }

	public static Core GetInstance()
	{
		return instance;
	}

	/// <summary>
	/// Runs before any Start in the scene, so other objects can already call GetInstance from their
	/// own Start.
	/// </summary>
	void Awake()
	{
		instance = this;
        myAddres = this;
	}

	// Use this for initialization
	void Start ()
	{
        // Data is loaded first because the two skin checks below read it; SKIN_0 leaves the
        // scene's background and theme as they are.
        StaticUserData.LoadData();
        if (StaticUserData.SkinBackground != Enums.SkinGraphics.SKIN_0)
            background.SetBackground(StaticUserData.SkinBackground);
        if (StaticUserData.SkinThemes != Enums.SkinGraphics.SKIN_0)
            background.SetTheme(StaticUserData.SkinThemes);


        YManager.Create();
	}

	// Update is called once per frame
	void Update ()
	{
        // An open window is closed and the method returns, so one Escape press never both closes a
        // window and opens another.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (UICore.myAddres.IsWindowOpen)
            {
                UICore.myAddres.WindowClose();
                return;
            }
            // Each game panel passes its own second argument to the pause window; panels other
            // than these three ignore Escape.
            switch (UICore.currentOpenPanel)
            {
                case Enums.PanelType.MainMenu:
                    UICore.myAddres.WindowOpen("QuitGame", 1);
                    break;
                case Enums.PanelType.SinglePlayer:
                    UICore.myAddres.WindowOpen("Pause", -1);
                    break;
                case Enums.PanelType.MultiPlayer:
                    UICore.myAddres.WindowOpen("Pause", 1);
                    break;
            }
        }
	}

	void OnApplicationFocus(bool focus) {
		
	}

    /// <summary>
    /// One heart is spent on each call. The mode is stored before PreparationModeMap and the
    /// SaveManager reads, which both take it.
    /// </summary>
    public void PlayGame(Enums.ModeGame modeGame)
    {
        StaticUserData.Heart--;

        curGameModes = modeGame;

        Generator.GetInstance().ShowFigureGroup();
        
        GoogleAdMobManager.GetInstance().BannerShow();

        Generator.GetInstance().PreparationModeMap(curGameModes);

        // Reset here so a fresh board starts at zero; a restored board overwrites it with the
        // saved score.
        StaticUserData.score = 0;

        if (modeGame != Enums.ModeGame.NET)
        {
            if (netWalls.gameObject.activeSelf)
                netWalls.gameObject.SetActive(false);
        }

        string res_mapNodes = SaveManager.GetInstance().SM_getMapReserv(curGameModes);
        string res_figureNodes = SaveManager.GetInstance().SM_getFigureReserv(curGameModes);

        // A reserve string of "0" counts as no saved board, and net mode always starts fresh. A
        // restored board keeps its saved figures unless the figure reserve is also "0".
        if (res_mapNodes == "0" || modeGame == Enums.ModeGame.NET)
        {
            Generator.GetInstance().GenerateFigureInGame();
        }
        else
        {
            StaticUserData.score = SaveManager.GetInstance().SM_getReservScore(curGameModes);
            Generator.GetInstance().GenerateReservMap(res_mapNodes);
            if (res_figureNodes == "0")
            {
                Generator.GetInstance().GenerateFigureInGame();
            }
            else
            {
                Generator.GetInstance().GenerateReservFigure(res_figureNodes);
            }
        }

        if (modeGame != Enums.ModeGame.NET)
        {  
            background.SwitchMultiSingle(true);
		}
        UICore.myAddres.UIUpdate();
    }

    /// <summary>
    /// The count is set to 3 before the three groups are cleared. For non-net figures each
    /// ClearFigure counts it down by one, so the third call reaches zero and generates a new set:
    /// 3, 2, 1, 0.
    /// </summary>
    public void Retry()
    {
        GoogleAdMobManager.GetInstance().BannerShow();

        StaticUserData.score = 0;
        Generator.GetInstance().count_figure_candidate = 3;
        Generator.GetInstance().count_hod_for_daynight_mode = 0;
        Generator.GetInstance().ClearMap();
        Generator.GetInstance().PreparationModeMap(curGameModes);
        Generator.GetInstance().figure_group_left.ClearFigure();
        Generator.GetInstance().figure_group_bottom.ClearFigure();
        Generator.GetInstance().figure_group_right.ClearFigure();
        Generator.GetInstance().ShowFigureGroup();
    }

    /// <summary>
    /// The two reserve calls run before ClearMap and ClearAllFigure.
    /// </summary>
    public void StopGame()
    {
    
		GoogleAdMobManager.GetInstance().BannerHide();

        SaveManager.GetInstance().SM_setMapReserv(curGameModes, true);
        SaveManager.GetInstance().SM_setFigureReserv(curGameModes, true);
        Generator.GetInstance().HideFigureGroup();
        Generator.GetInstance().SpawnMashroomNodesDeactive(); 
        Generator.GetInstance().ClearMap();

        Generator.GetInstance().ClearAllFigure();
    }


	// если игра завершается формирование окна диалога

    public void GameOver()
    {
        GoogleAdMobManager.GetInstance().BannerHide();
        // Net games hand the ending to NetGame and return, skipping the reserve saves, sound and
        // game-over window.
        if (GetModeGame == Enums.ModeGame.NET)
        {
            NetGame.myAddres.SetNetGame();
            return;            
        }

		Generator.GetInstance().HideFigureGroup();
        SaveManager.GetInstance().SM_setMapReserv(curGameModes, true);
        SaveManager.GetInstance().SM_setFigureReserv(curGameModes, true);
        SoundController.myAddress.Play("GameOver");
		UICore.myAddres.WindowOpen("GameOver", -1);
    }

    /// <summary>
    /// Outside net mode this saves like GameOver but opens its own window and plays no sound.
    /// </summary>
    public void MissingRotations()
    {
        if (GetModeGame == Enums.ModeGame.NET)
            GameOver();
        else
        {
            UICore.myAddres.WindowOpen("RotationsGameOver", -1);
            Generator.GetInstance().HideFigureGroup();
            SaveManager.GetInstance().SM_setMapReserv(curGameModes, true);
            SaveManager.GetInstance().SM_setFigureReserv(curGameModes, true);
        }
    }

    /// <summary>
    /// Only the branch for the current mode can match. The test is &gt;=, so tying the best also
    /// saves it: best 120, score 100, AddScore(20) gives 120 &gt;= 120, so 120 is saved. NET has no
    /// best score here.
    /// </summary>
    public void AddScore(int score)
    {
		StaticUserData.score += score;
		bool isHighScore = false;
        if (StaticUserData.score >= StaticUserData.bestScore_Classic && 
            GetModeGame == Enums.ModeGame.CLASSIC)
        {
            StaticUserData.bestScore_Classic = StaticUserData.score;
            isHighScore = true;
        }
        if (StaticUserData.score >= StaticUserData.bestScore_Teleport &&
            GetModeGame == Enums.ModeGame.TELEPORT)
        {
            StaticUserData.bestScore_Teleport = StaticUserData.score;
            isHighScore = true;
        }
        if (StaticUserData.score >= StaticUserData.bestScore_BarkBeetle &&
            GetModeGame == Enums.ModeGame.BARK_BEETLE)
        {
            StaticUserData.bestScore_BarkBeetle = StaticUserData.score;
            isHighScore = true;
        }
        if (StaticUserData.score >= StaticUserData.bestScore_Break &&
            GetModeGame == Enums.ModeGame.BREAKE)
        {
            StaticUserData.bestScore_Break = StaticUserData.score;
            isHighScore = true;
        }
        if (StaticUserData.score >= StaticUserData.bestScore_DayNight &&
            GetModeGame == Enums.ModeGame.DAYNIGHT)
        {
            StaticUserData.bestScore_DayNight = StaticUserData.score;
            isHighScore = true;
        }

        if(isHighScore)
            SaveManager.SetBestScore(GetModeGame, StaticUserData.score);

        UICore.myAddres.UIUpdate();
    }

    /// <summary>
    /// Player 1 puts the walls at local x 1.28; any other id puts them at -1.28.
    /// </summary>
    public void SetNetWalls(int idPlayer)
    {
        netWalls.gameObject.SetActive(true);
        if(idPlayer == 1)
            netWalls.transform.localPosition = new Vector3(1.28f, 0f, 0f);
        else
            netWalls.transform.localPosition = new Vector3(-1.28f, 0f, 0f);
    }

    public void IntersistentShowAtInvoke(float _time)
    {
        // Invoke finds the method by its name, so the string must stay equal to
        // IntersistentShowAtWait.
        Invoke("IntersistentShowAtWait", _time);
    }

    public void IntersistentShowAtWait()
    {
	}
}
