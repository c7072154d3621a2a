using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Both players' names and scores; player 1's labels come first, as their fields do.
/// </summary>
[System.Serializable]
public class UINetGameScore
{
    [SerializeField] private List<Text> labelNickName;
    [SerializeField] private List<Text> labelScore;

    private PhotonPlayer[] Players
    {
        get { return new PhotonPlayer[] { PhotonNetwork.player, NetGame.myAddres.Opponent }; }
    }

    public void SetNickName()
    {
        foreach (PhotonPlayer player in Players)
            labelNickName[player.ID - 1].text = player.NickName;
    }

    public void UpdateScore()
    {
        foreach (PhotonPlayer player in Players)
            labelScore[player.ID - 1].text = player.GetScore().ToString();
    }
}
