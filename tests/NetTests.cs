/*
 * Plays two-player matches in which PhotonRemote acts as the opponent. Remote commands join,
 * leave, send RPCs or set props for that side, and PhotonRemote.TakeSent returns and clears what
 * the local side has sent. Match has Alice search first, so Bob joins her room and she is player 1
 * on the left half, x 0 to 4. A new player holds 5 hearts, 5 crystals and 10 rotations, and the
 * tests check moves, timers, rewards and room state through show, Host.Find and StaticUserData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The two-player net game, with the Photon stand-in's remote side playing the opponent.</summary>
public class NetTests
{
    /// <summary>Alice searches and Bob joins: the match starts with Alice as player 1.</summary>
    static Play Match(int seed = 1)
    {
        Play play = new Play(seed: seed);
        // Searching before Bob joins puts Alice in the room first; JoiningTheOpponentsRoom
        // reverses that order and makes her player 2.
        play.Run("press MainMenu Button_MultiPlayer", "type NetSettings/NickName Alice", "press NetSettings Button_PlayerSearch", "wait 1", "remote join Bob");
        return play;
    }

    [Fact]
    public void SearchIsOffWithoutANameOrAHeartAndCancelOrEscapeDisconnects()
    {
        using Play play = new Play(new Dictionary<string, object> { ["heart"] = 0, ["DateTime"] = DateTime.Now.ToBinary().ToString() });
        // With no heart and the heart timer just saved, search stays off until there is both a
        // heart and a nickname; typing with no text clears the name and turns search off again.
        play.Run("press MainMenu Button_MultiPlayer");
        Assert.Contains("NetSettings/Search: off", play.Show());
        StaticUserData.Heart = 1;
        play.Run("type NetSettings/NickName Al");
        Assert.DoesNotContain("NetSettings/Search: off", play.Show());
        play.Run("type NetSettings/NickName");
        Assert.Contains("NetSettings/Search: off", play.Show());

        // Cancel while waiting disconnects and returns to NetSettings, and the nickname is saved.
        play.Run("type NetSettings/NickName Al", "press NetSettings Button_PlayerSearch", "wait 1");
        Assert.Contains("WaitingConnection/Label: Waiting for connection", play.Show());
        Assert.True(PhotonNetwork.inRoom);
        play.Run("press WaitingConnection Button_Cancel");
        Assert.Contains("windows: NetSettings\n", play.Show());
        Assert.False(PhotonNetwork.connected);
        Assert.Equal("Al", PlayerPrefs.GetString("NickName"));

        // Escape while waiting also disconnects, so Bob's later join starts no match.
        play.Run("press NetSettings Button_PlayerSearch", "wait 1", "key Escape", "remote join Bob", "wait 1");
        Assert.Contains("windows: NetSettings\n", play.Show());
        Assert.False(PhotonNetwork.connected);
    }

    [Fact]
    public void MatchStartsWhenTheOpponentJoinsOnTheOwnHalfWithBothNamesThemesAndFields()
    {
        using Play play = new Play(new Dictionary<string, object> { ["selectThemes"] = 3 });
        // With selectThemes at 3, this player's Theme1 shows Graphic/Theme/4 and the opponent's
        // Theme2 shows Graphic/Theme/1; the opponent's field is tinted, with its red at 0.
        play.Run("press MainMenu Button_MultiPlayer", "type NetSettings/NickName Alice", "press NetSettings Button_PlayerSearch", "wait 1", "remote join Bob");
        string show = play.Show();
        Assert.Contains("panel: PanelMultiPlayer\nwindows: none", show);
        Assert.Contains("PanelMultiPlayer/Player1/Name: Alice", show);
        Assert.Contains("PanelMultiPlayer/Player2/Name: Bob", show);
        // Starting the match costs one of the five hearts, leaving 4.
        Assert.Equal(4, StaticUserData.Heart);
        // Player 1's walls sit 1.28 to the right, and player 2's sit 1.28 to the left.
        Assert.Equal(new Vector3(1.28f, 0f, 0f), Host.Find("Core/NetWalls").transform.localPosition);
        Assert.True(Host.Find("Core/NetWalls").activeSelf);
        Assert.Equal("Graphic/Theme/4", Host.Find("Core/MultiPlayer/Theme1").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("Graphic/Theme/1", Host.Find("Core/MultiPlayer/Theme2").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(0f, Host.Find("Core/MultiPlayer/Field2").GetComponent<SpriteRenderer>().color.r);

        // Pause in a match has Restart off, unlike single player.
        play.Run("key Escape");
        Assert.Contains("Pause/Restart: off", play.Show());
    }

    [Fact]
    public void LocalMovesAreSentAndTheOpponentsReplayOnTheirHalfScoringNothingHere()
    {
        using Play play = Match();
        // Discards what was sent while the match was set up, so sent[0] below is this move's grab.
        PhotonRemote.TakeSent();
        FigureGroup left = Host.Slot("left");
        string form = ((int)left.current).ToString();
        // x = 5 is on the opponent's half, so that drop fails and the figure stays in its slot;
        // (0, 0) on the player's own half takes it.
        play.Run("drag left 5 0");
        Assert.True(left.isActive);
        play.Run("drag left 0 0");
        List<string> sent = PhotonRemote.TakeSent();
        // The grab message carries the form number, the colour number and one more value, which is
        // cut off at the last space.
        Assert.Equal("rpc NetGrabbed " + form + " " + (int)left.currentColorNode, sent[0].Substring(0, sent[0].LastIndexOf(' ')));
        Assert.Contains("rpc NetPutOnField 0 0", sent);
        int score = PhotonNetwork.player.GetScore();
        Assert.Contains("prop score " + score, sent);

        // A remote grab shows the opponent's figure in Generator/FigureNet, and the remote drops
        // fill cells only on the right half, x 5 to 9, leaving the local score unchanged.
        play.Run("remote rpc NetGrabbed 10 3 0");
        Assert.True(Host.Find("Generator/FigureNet").GetComponent<FigureGroup>().isActive);
        play.Run("remote rpc NetPutOnField 5 0", "remote rpc NetGrabbed 9 3 0", "remote rpc NetPutOnField 5 9");
        string[] board = Play.Board(play.Show());
        Assert.Equal("BBBB.", board[0].Substring(5));
        Assert.Equal(".....", board[9].Substring(5));
        Assert.Equal(score, PhotonNetwork.player.GetScore());

        // A remote score prop updates the opponent's score on the panel.
        play.Run("remote prop score 12");
        Assert.Contains("PanelMultiPlayer/Player2/Score: 12", play.Show());
    }

    static int Time(Play play, int player)
    {
        // Reads the number after PlayerN/Time: up to the end of that line in show.
        string show = play.Show(), label = "Player" + player + "/Time: ";
        int at = show.IndexOf(label) + label.Length;
        return int.Parse(show.Substring(at, show.IndexOf('\n', at) - at));
    }

    [Fact]
    public void MovesAreTimedAndAMovePutInTimeCountsABonus()
    {
        using Play play = Match();
        // A move put in time counts one bonus. After six idle seconds both timers read 6 and the
        // bonus bar is empty, so the next move adds no bonus.
        play.Run("drag left 0 0");
        Assert.Contains("PanelMultiPlayer/Bonus/Count: 1", play.Show());
        play.Run("wait 6");
        Assert.Equal((6, 6), (Time(play, 1), Time(play, 2)));
        Assert.Equal(0f, Host.Find("PanelMultiPlayer/BonusBar").GetComponent<UnityEngine.UI.Image>().fillAmount);

        play.Run("drag bottom 0 5");
        Assert.Contains("PanelMultiPlayer/Bonus/Count: 1", play.Show());
        // After each side's move, that side's timer reads less than the other's.
        Assert.True(Time(play, 1) < Time(play, 2));
        play.Run("remote rpc NetGrabbed 19 2 0", "remote rpc NetPutOnField 7 7", "wait 1");
        Assert.True(Time(play, 2) < Time(play, 1));
    }

    [Fact]
    public void LocalGameOverTellsTheOpponentTheOpponentsOrItsLeavingIsAWinAndEachSideIsCreditedItsRewardsOnce()
    {
        using (Play play = Match())
        {
            // Filling the left half, x 0 to 4, leaves this player no room, and calling
            // CheckToGameOver directly ends the game.
            play.Run("drag left 0 0");
            foreach (Node node in Generator.GetInstance().mapNodes)
                node.isBusy = node.mapPos.x < 5;
            Generator.GetInstance().CheckToGameOver();
            play.Run("wait 1");
            string show = play.Show();
            Assert.Contains("windows: NetEndGame", show);
            Assert.Contains("NetEndGame/Result: Game Over", show);
            Assert.Contains("NetEndGame/Opponent/Result: Winner!!!", show);
            Assert.Contains("NetEndGame/Reward/Crystals/Number: +1", show);
            Assert.Contains("rpc NetGameOver", PhotonRemote.TakeSent());
            // Starting from (5, 5, 10), one heart went on the match and the loss adds one crystal,
            // giving (4, 6, 10); the later remote game over credits nothing more.
            Assert.Equal((4, 6, 10), (StaticUserData.Heart, StaticUserData.Cristals, StaticUserData.Rotation));
            play.Run("remote rpc NetGameOver");
            Assert.Contains("NetEndGame/Result: Game Over", play.Show());
            Assert.Equal((4, 6, 10), (StaticUserData.Heart, StaticUserData.Cristals, StaticUserData.Rotation));

            // With no heart left, a new search opens NotEnoughHeart over NetEndGame and does not
            // start searching.
            StaticUserData.Heart = 0;
            play.Run("press NetEndGame Button_PlayerSearch", "wait 1");
            Assert.Contains("windows: NotEnoughHeart, NetEndGame", play.Show());
            Assert.False(NetGame.myAddres.IsSearch);
        }
        using (Play play = Match())
        {
            // A remote game over counts as a victory: 6 crystals, one heart back and one rotation
            // give (5, 11, 11), and the opponent's field turns white again.
            play.Run("drag left 0 0", "remote rpc NetGameOver");
            string show = play.Show();
            Assert.Contains("NetEndGame/Result: Victory!!!", show);
            Assert.Contains("NetEndGame/Reward/Crystals/Number: +6", show);
            Assert.Equal((5, 11, 11), (StaticUserData.Heart, StaticUserData.Cristals, StaticUserData.Rotation));
            Assert.Equal(Color.white, Host.Find("Core/MultiPlayer/Field2").GetComponent<SpriteRenderer>().color);
        }
        using (Play play = Match())
        {
            // The opponent leaving is also a victory but is worth 5 crystals, giving (5, 10, 11),
            // and the end window still shows Bob's name and last score.
            play.Run("remote prop score 4", "remote leave", "wait 1");
            string show = play.Show();
            Assert.Contains("NetEndGame/Result: Victory!!!", show);
            Assert.Contains("NetEndGame/Opponent/Nick: Bob", show);
            Assert.Contains("NetEndGame/Opponent/Score: Score: 4", show);
            Assert.Equal((5, 10, 11), (StaticUserData.Heart, StaticUserData.Cristals, StaticUserData.Rotation));
        }
    }

    [Fact]
    public void AfterTheMatchNoOneJoinsItsRoomSearchAgainFindsANewRoomAndBackToTheMenuLeavesIt()
    {
        using Play play = Match();
        // Once the match is over and Bob has left, the room takes no one. A new search from
        // NetEndGame opens WaitingConnection over the main menu, and Carol's join starts a new
        // match.
        play.Run("remote rpc NetGameOver", "remote leave");
        Assert.Equal("remote: the room is full or closed", play.Run("remote join Carol"));
        play.Run("press NetEndGame Button_PlayerSearch", "wait 1");
        Assert.Contains("panel: MainMenu\nwindows: WaitingConnection", play.Show());
        play.Run("remote join Carol");
        Assert.Contains("PanelMultiPlayer/Player2/Name: Carol", play.Show());

        // Going back to the menu after the match leaves the room.
        play.Run("remote rpc NetGameOver", "press NetEndGame Button_BackToMenu");
        Assert.Contains("panel: MainMenu\nwindows: none", play.Show());
        Assert.False(PhotonNetwork.inRoom);
    }

    [Fact]
    public void TheOpponentOutsideTheLocalPlayersRoomReachesNothing()
    {
        using Play play = new Play();
        // Without a search Alice is in no room, so Bob stays outside it; his props and RPCs are
        // refused and nothing is credited.
        play.Run("press MainMenu Button_MultiPlayer", "type NetSettings/NickName Alice", "remote join Bob");
        Assert.Equal("remote: the opponent is not in the room", play.Run("remote prop score 3"));
        Assert.Equal("remote: the opponent is not in the room", play.Run("remote rpc NetGameOver"));
        Assert.Contains("windows: NetSettings\n", play.Show());
        Assert.Equal((5, 5, 10), (StaticUserData.Heart, StaticUserData.Cristals, StaticUserData.Rotation));
    }

    [Fact]
    public void JoiningTheOpponentsRoomMakesThisPlayerTwoOnTheRightHalf()
    {
        using Play play = new Play();
        // Bob is in a room first, so Alice's search joins it as player 2: her walls shift left,
        // and only drops on x 5 to 9 take her figure.
        play.Run("remote join Bob", "press MainMenu Button_MultiPlayer", "type NetSettings/NickName Alice", "press NetSettings Button_PlayerSearch", "wait 1");
        Assert.Equal(2, PhotonNetwork.player.ID);
        Assert.Equal(new Vector3(-1.28f, 0f, 0f), Host.Find("Core/NetWalls").transform.localPosition);
        play.Run("drag left 0 0");
        Assert.True(Host.Slot("left").isActive);
        play.Run("drag left 5 0");
        Assert.False(Host.Slot("left").isActive);
    }
}
