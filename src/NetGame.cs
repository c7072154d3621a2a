using UnityEngine;

/// <summary>
/// The two-player net game: connects, finds or makes a two-player room and starts the match when
/// both players are in. The local moves are sent to the opponent, whose moves are replayed on their
/// half through a fourth figure slot. Each move is timed, a move placed in time counts a bonus, and
/// the end of the match credits each side its rewards.
/// </summary>
public class NetGame : MonoBehaviour
{
    public static NetGame myAddres;

    [SerializeField] private RewardsForGame rewardsGameOver;
    [SerializeField] private RewardsForGame rewardsVictory;

    [Space]
    [SerializeField] private FigureGroup netFigure;
    [SerializeField] private PanelMultiPlayer panelMultiPlayer;
    [SerializeField] private ProgressBarBonus bonusBar;

    /// <summary>
    /// Seconds of a move that still earn the bonus.
    /// </summary>
    [SerializeField] private float bonusTime = 5f;

    private PhotonView view;
    private PhotonPlayer opponent;
    private bool isSearch;
    private bool isMatch;
    private int countBonus;
    private float travelTime;
    private float netTravelTime;
    private float secondTime;

    public RewardsForGame RewardsGameOver { get { return rewardsGameOver; } }
    public RewardsForGame RewardsVictory { get { return rewardsVictory; } }

    public bool IsBonusGame { get { return countBonus > 0; } }

    public bool IsSearch { get { return isSearch; } }

    /// <summary>
    /// The opponent of the last match, kept after they have left the room.
    /// </summary>
    public PhotonPlayer Opponent { get { return opponent; } }

    void Awake()
    {
        myAddres = this;
        view = GetComponent<PhotonView>();
    }

    void Update()
    {
        if (!isMatch)
            return;

        travelTime += Time.deltaTime;
        netTravelTime += Time.deltaTime;
        bonusBar.SetProgress(1f - travelTime / bonusTime);

        secondTime += Time.deltaTime;
        if (secondTime >= 1f)
        {
            secondTime -= 1f;
            panelMultiPlayer.SetTravelTime(PhotonNetwork.player.ID, (int)travelTime);
            panelMultiPlayer.SetTravelTime(PhotonNetwork.player.GetNext().ID, (int)netTravelTime);
        }
    }

    #region Search

    public void Connect()
    {
        isSearch = true;
        PhotonNetwork.player.NickName = PlayerPrefs.GetString("NickName", "Player");
        PhotonNetwork.player.SetTheme((int)StaticUserData.SkinThemes);
        if (PhotonNetwork.connected)
            PhotonNetwork.JoinRandomRoom();
        else
            PhotonNetwork.ConnectUsingSettings("1.0");
    }

    public void Disconnect()
    {
        isSearch = false;
        isMatch = false;
        PhotonNetwork.Disconnect();
    }

    /// <summary>
    /// Leaves the room of the last match; back on the server, a new room is searched for.
    /// </summary>
    public void NewPlayerSearch()
    {
        isSearch = true;
        isMatch = false;
        PhotonNetwork.LeaveRoom();
    }

    void OnConnectedToMaster()
    {
        if (isSearch)
            PhotonNetwork.JoinRandomRoom();
    }

    void OnPhotonRandomJoinFailed(object[] codeAndMsg)
    {
        PhotonNetwork.CreateRoom(null, new RoomOptions { MaxPlayers = 2 }, null);
    }

    void OnJoinedRoom()
    {
        if (PhotonNetwork.room.PlayerCount == 2)
            StartMatch();
    }

    void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
    {
        if (PhotonNetwork.room.PlayerCount == 2)
            StartMatch();
    }

    /// <summary>
    /// The opponent leaving during the match ends it as won by the player who stays.
    /// </summary>
    void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
    {
        if (isMatch)
            EndMatch(true);
    }

    void OnPhotonPlayerPropertiesChanged(object[] playerAndUpdatedProps)
    {
        if (isMatch)
            UICore.myAddres.UIUpdate();
    }

    /// <summary>
    /// The multiplayer panel, a net game on the local half with its walls, both themes and fields.
    /// The room closes, so no one joins after the opponent has left and the two IDs stay 1 and 2.
    /// </summary>
    void StartMatch()
    {
        PhotonNetwork.room.IsOpen = false;
        opponent = PhotonNetwork.player.GetNext();
        isSearch = false;
        isMatch = true;
        countBonus = 0;
        travelTime = 0f;
        netTravelTime = 0f;
        PhotonNetwork.player.SetScore(0);

        UICore.myAddres.ShowPanel(Enums.PanelType.MultiPlayer);
        Core.GetInstance().PlayGame(Enums.ModeGame.NET);
        Core.GetInstance().SetNetWalls(PhotonNetwork.player.ID);
        Core.GetInstance().Background.SetTheme(PhotonNetwork.player, PhotonNetwork.player.GetNext());
        Core.GetInstance().Background.SetStartFild();
        netFigure.gameObject.SetActive(true);
    }

    #endregion

    #region Local moves

    public void GrabbedFigur(FigureGroup figure)
    {
        view.RPC("NetGrabbed", PhotonTargets.Others, (int)figure.current, (int)figure.currentColorNode, (int)figure.currentSkinNode);
    }

    public void FreedFigur()
    {
        view.RPC("NetFreed", PhotonTargets.Others);
    }

    /// <summary>
    /// A figure put while the move is within bonusTime counts a bonus.
    /// </summary>
    public void PutOnField(int x, int y)
    {
        if (travelTime < bonusTime)
        {
            countBonus++;
            panelMultiPlayer.SetCountBonus(countBonus);
        }
        view.RPC("NetPutOnField", PhotonTargets.Others, x, y);
    }

    /// <summary>
    /// The score is the player's property, which the opponent reads.
    /// </summary>
    public void AddScore(int score)
    {
        PhotonNetwork.player.AddScore(score);
        UICore.myAddres.UIUpdate();
    }

    public void ResetTravelTime()
    {
        travelTime = 0f;
    }

    /// <summary>
    /// The local game is over: the opponent is told, and this side has lost.
    /// </summary>
    public void SetNetGame()
    {
        if (!isMatch)
            return;
        view.RPC("NetGameOver", PhotonTargets.Others);
        EndMatch(false);
    }

    /// <summary>
    /// One crystal for each move put in time.
    /// </summary>
    public RewardsForGame GetEndGameBonus()
    {
        RewardsForGame bonus = new RewardsForGame();
        bonus.crystal = countBonus;
        return bonus;
    }

    #endregion

    #region Opponent's moves

    [PunRPC]
    void NetGrabbed(int figur, int color, int skin)
    {
        netFigure.InitNetFigure(figur, color, skin);
    }

    [PunRPC]
    void NetFreed()
    {
        netFigure.NetFreed();
    }

    [PunRPC]
    void NetPutOnField(int x, int y)
    {
        netTravelTime = 0f;
        netFigure.NetPutOnField(x, y);
    }

    [PunRPC]
    void NetGameOver()
    {
        if (isMatch)
            EndMatch(true);
    }

    #endregion

    /// <summary>
    /// Credits the rewards (the victory ones with the end-game bonus) and opens NetEndGame: 1 won,
    /// -1 lost.
    /// </summary>
    void EndMatch(bool isVictory)
    {
        isMatch = false;

        RewardsForGame rewards = new RewardsForGame(isVictory ? rewardsVictory : rewardsGameOver);
        if (isVictory)
            rewards.AddRewards(GetEndGameBonus());
        if (rewards.heart != 0)
            StaticUserData.Heart += rewards.heart;
        StaticUserData.Cristals += rewards.crystal;
        StaticUserData.Rotation += rewards.rotation;

        Generator.GetInstance().HideFigureGroup();
        netFigure.ClearForm(true);
        Core.GetInstance().Background.SetEndFild();
        UICore.myAddres.WindowOpen("NetEndGame", isVictory ? 1 : -1);
    }
}
