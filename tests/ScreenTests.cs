/*
 * Checks the menus and windows and the heart, rotation and sound counters through the show text,
 * StaticUserData and saved prefs. Tests seed prefs such as heart, rotations and DateTime, the last
 * written by SavedTime, then press buttons, send keys and wait. Some reuse BoardTests.Classic to
 * set up a board. A new player starts with 5 hearts and 10 rotations, and starting a game spends
 * one heart.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Screens and their flow: hearts, windows, pause, retry, rotations, sound.</summary>
public class ScreenTests
{
    /// <summary>
    /// Gives the ToBinary string of the moment the given span ago; saved under DateTime, it is the
    /// time that hearts are counted from.
    /// </summary>
    static string SavedTime(TimeSpan ago)
    {
        return DateTime.Now.Subtract(ago).ToBinary().ToString();
    }

    [Fact]
    public void NoHeartLeftOpensNotEnoughHeartWhoseShopButtonOpensThatTab()
    {
        using Play play = new Play(new Dictionary<string, object> { ["heart"] = 0, ["DateTime"] = SavedTime(TimeSpan.Zero) });
        // With no hearts and the time saved just now, the next heart is a full 30 minutes away.
        Assert.Contains("MainMenu/Hearts/Time: 30:00", play.Show());

        play.Run("press UICore Button_PlayMode 0");
        Assert.Contains("windows: NotEnoughHeart", play.Show());
        // Open_Shop 0 opens the Shop on its hearts page, while the main menu stays the panel.
        play.Run("press NotEnoughHeart Open_Shop 0", "wait 1");
        string show = play.Show();
        Assert.Contains("windows: Shop", show);
        Assert.Contains("Shop/Hearts/Count: 0", show);
        Assert.Contains("panel: MainMenu", show);
    }

    [Fact]
    public void HeartsComeBackOnStartOnceTheNextCountsFromTheMinutesSpentAndEachSecondIsCountedOnce()
    {
        using Play play = new Play(new Dictionary<string, object> { ["heart"] = 2, ["DateTime"] = SavedTime(TimeSpan.FromMinutes(65)) });
        // 65 minutes at 30 minutes per heart give back two hearts, taking 2 to 4, and 5 minutes
        // into the third leave 25:00, or 24:59 if a second ticks by.
        Assert.Equal(4, StaticUserData.Heart);
        Assert.Matches("MainMenu/Hearts/Time: (25:00|24:59)", play.Show());
        // After the restart the same hearts and time are shown, so the elapsed minutes were not
        // counted twice.
        play.Restart();
        Assert.Equal(4, StaticUserData.Heart);
        Assert.Matches("MainMenu/Hearts/Time: (25:00|24:59)", play.Show());

        // KickbackHeart falls by the seconds that have passed, 1 or 2 after 1.1 s, however many
        // times it is read in between.
        int first = StaticUserData.KickbackHeart;
        Thread.Sleep(1100);
        for (int i = 0; i < 100; i++)
            _ = StaticUserData.KickbackHeart;
        Assert.InRange(first - StaticUserData.KickbackHeart, 1, 2);
        Assert.Equal(4, StaticUserData.Heart);
    }

    [Fact]
    public void EscapeClosesTheTopWindowElseOpensQuitOnTheMenuAndPauseInAGame()
    {
        using Play play = new Play();
        // On the menu, Escape opens QuitGame and a second Escape closes it.
        play.Run("key Escape");
        string show = play.Show();
        Assert.Contains("windows: QuitGame", show);
        Assert.Contains("QuitGame/Title: Quit?", show);
        play.Run("key Escape");
        Assert.Contains("windows: none", play.Show());

        // In a game, Escape opens Pause with Restart available.
        play.Run("press UICore Button_PlayMode 0", "key Escape");
        show = play.Show();
        Assert.Contains("windows: Pause", show);
        Assert.DoesNotContain("Pause/Restart: off", show);
        play.Run("key Escape");
        Assert.Contains("windows: none", play.Show());

        // Quit in QuitGame, pressed from the menu, ends the host.
        play.Run("press UICore Button_BackToMenuConfirmed", "key Escape", "press QuitGame Button_Quit");
        Assert.True(play.Host.Ended);
    }

    [Fact]
    public void PauseGoesOnRestartsOpensTheStoreOrAsksAndStopsTheGameClearingItsSave()
    {
        using Play play = new Play(seed: 2);
        // WindowClose shuts Pause and the game goes on.
        play.Run("press UICore Button_PlayMode 0", "wait 1", "drag left 0 0", "key Escape", "press UICore WindowClose");
        Assert.Contains("windows: none", play.Show());

        // Retry from Pause gives an empty board and a score of 0 and spends no further heart, so
        // the 5 hearts stay at the 4 left after the first start.
        play.Run("key Escape", "press UICore Button_Retry");
        string show = play.Show();
        Assert.Contains("PanelSinglePlayer/Score: 0", show);
        Assert.All(Play.Board(show), row => Assert.Equal("..........", row));
        Assert.Equal(4, StaticUserData.Heart);

        // Store opens on top of Pause, and closing it leaves Pause; Button_BackToMenu then asks
        // for confirmation, and cancelling returns to Pause.
        play.Run("drag left 0 0", "key Escape", "press UICore OpenWindow_Store");
        Assert.Contains("windows: Store, Pause", play.Show());
        play.Run("press UICore WindowClose", "press UICore Button_BackToMenu");
        Assert.Contains("QuitGame/Text: The game is left", play.Show());
        play.Run("press QuitGame Button_Cancel");
        Assert.Contains("panel: PanelSinglePlayer\nwindows: Pause\n", play.Show());
        // Confirming stops the game and resets Classic's saved map and figures to 0.
        play.Run("press UICore Button_BackToMenu", "press QuitGame Button_Quit");
        Assert.Contains("panel: MainMenu\nwindows: none", play.Show());
        Assert.Equal("0", PlayerPrefs.GetString("MapReservClassic"));
        Assert.Equal("0", PlayerPrefs.GetString("FigureReservClassic"));
    }

    [Fact]
    public void RetryAfterGameOverPlaysTheSameModeOnANewBoardWithoutAHeart()
    {
        using Play play = BoardTests.Classic("19^1^0", false, new[] { (0, 0), (0, 2), (2, 0) });
        // Uses the same board as the BoardTests game over; Retry starts Classic again with an
        // empty board, full slots and still 4 hearts.
        play.Run("drag left 0 0", "press UICore Button_Retry");
        string show = play.Show();
        Assert.Contains("windows: none", show);
        Assert.All(Play.Board(show), row => Assert.Equal("..........", row));
        Assert.Equal(Enums.ModeGame.CLASSIC, Core.GetModeGame);
        Assert.Equal(4, StaticUserData.Heart);
        Assert.All(Generator.GetInstance().FigureGroups, g => Assert.True(g.gameObject.activeSelf && g.isActive));
    }

    [Fact]
    public void RotateButtonTurnsTheFreeFiguresForOneRotationInAGameWithNoWindow()
    {
        using Play play = BoardTests.Classic("3^19^0", true, new (int, int)[0]);
        // Every cell is free. Rotate pressed while Pause is open turns nothing, and the count
        // stays at 10.
        play.Run("key Escape", "press PanelSinglePlayer/Rotate Button_Rotate", "key Escape");
        Assert.Contains("PanelSinglePlayer/Rotate/Count: 10", play.Show());

        // Rotate during play turns the free figures: 3, the vertical line, becomes 7, the
        // horizontal one, and 19, the dot, stays as it is. It costs one rotation, and the turned
        // forms are saved.
        play.Run("press PanelSinglePlayer/Rotate Button_Rotate", "wait 2");
        string show = play.Show();
        Assert.Contains("left: LINE_2_HORISONTAL BLUE", show);
        Assert.Contains("bottom: DOT GREEN", show);
        Assert.Contains("PanelSinglePlayer/Rotate/Count: 9", show);
        Assert.Equal("7^19^0", PlayerPrefs.GetString("FigureReservClassic"));
    }

    [Fact]
    public void RotationsBoughtAfterRotationsGameOverLetTheGameGoOn()
    {
        using Play play = BoardTests.Classic("19^7^0", false, new[] { (0, 0), (0, 1), (5, 5), (7, 5), (5, 8) },
            new Dictionary<string, object> { ["rotations"] = 0 });
        // After the dot at (5, 5), only a turned figure fits and no rotation is left; the shop
        // opened from RotationsGameOver shows 0 rotations, and closing it goes back there.
        play.Run("drag left 5 5", "press UICore Button_BuyRotations");
        string show = play.Show();
        Assert.Contains("windows: Shop", show);
        Assert.Contains("Shop/Rotations/Count: 0", show);
        play.Run("press UICore WindowClose");
        Assert.Contains("windows: RotationsGameOver", play.Show());

        // Buying one rotation and closing the shop ends RotationsGameOver: the bottom slot's form
        // 7 shows again, unturned, and the placed dot leaves the left slot saved as 0.
        play.Run("press UICore Button_BuyRotations", "press Shop BuyRotate 1", "press UICore WindowClose");
        show = play.Show();
        Assert.Contains("windows: none", show);
        Assert.Contains("bottom: LINE_2_HORISONTAL BLUE", show);
        Assert.True(Generator.GetInstance().figure_group_bottom.gameObject.activeSelf);
        Assert.Equal("0^7^0", PlayerPrefs.GetString("FigureReservClassic"));
    }

    [Fact]
    public void SoundSwitchIsSavedAndShownAfterARestart()
    {
        using Play play = new Play();
        // SoundSwitch turns sound off, and UpdateButton sets the menu icon to match; after a
        // restart the saved setting gives volume 0 and the off icon.
        play.Run("press SoundController SoundSwitch", "press MainMenu/Sound UpdateButton");
        Assert.Equal("sound off", Host.Find("MainMenu/Sound").GetComponent<Image>().sprite.name);
        play.Restart();
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal("sound off", Host.Find("MainMenu/Sound").GetComponent<Image>().sprite.name);
    }
}
