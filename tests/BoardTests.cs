/*
 * Drives Classic games from saved prefs and checks the text that show prints. The figures string
 * holds three form numbers joined by ^ for the left, bottom and right slots. Play.Map writes 100
 * cell values row by row starting at y = 0, and Play.Board prints the top row first, so cell (x,
 * y) is board[9 - y][x]. Each test builds a board with Classic, drags figures by slot name onto a
 * cell, then checks the score, board rows, windows, slots or saved prefs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>A classic game on the board: placing, clearing, dealing, game over, saving.</summary>
public class BoardTests
{
    /// <summary>A classic game saved with these figures (left^bottom^right) on a board where the
    /// given cells are free and all others green, or the other way round.</summary>
    public static Play Classic(string figures, bool busy, (int x, int y)[] cells, Dictionary<string, object> saved = null)
    {
        // A dictionary passed in is written into, so the caller's own entries, such as rotations,
        // reach the prefs file along with the figures and the map.
        saved = saved ?? new Dictionary<string, object>();
        saved["FigureReservClassic"] = figures;
        // A cell gets 2, shown as G, when its presence in cells equals busy: with busy true only
        // the listed cells are green, and with busy false only they are free.
        saved["MapReservClassic"] = Play.Map((x, y) => cells.Contains((x, y)) == busy ? 2 : 0);
        Play play = new Play(saved);
        // Mode 0 is Classic, and the wait passes a second before the test's first drag.
        play.Run("press UICore Button_PlayMode 0", "wait 1");
        return play;
    }

    /// <summary>
    /// Listed cells are free and every other cell is green, so a single free cell such as (9, 0)
    /// leaves the board one dot short of full.
    /// </summary>
    static Play Classic(string figures, params (int x, int y)[] free)
    {
        return Classic(figures, false, free);
    }

    [Fact]
    public void FigureGoesOnlyOnFreeCellsOfTheBoardAndScoresItsCells()
    {
        using Play play = Classic("19^3^0", true, new[] { (1, 0) });
        // All three drops fail and leave the score and slots as they were: (1, 0) is already
        // green, x = 12 is off the board, and the vertical line at (0, 9) would need y = 10,
        // because it reaches up from the dragged cell, as the next drop shows.
        play.Run("drag left 1 0", "drag left 12 0", "drag bottom 0 9");
        string show = play.Show();
        Assert.Contains("PanelSinglePlayer/Score: 0", show);
        Assert.Contains("left: DOT GREEN", show);
        Assert.Contains("bottom: LINE_2_VERTICAL BLUE", show);

        // The dot lands at (5, 5), printed in board[4], and the vertical line dragged to (3, 3)
        // takes y = 3 and y = 4, printed in board[6] and board[5]; the score of 3 is one point per
        // placed cell.
        play.Run("drag left 5 5", "drag bottom 3 3");
        string[] board = Play.Board(show = play.Show());
        Assert.Contains("PanelSinglePlayer/Score: 3", show);
        Assert.Equal(".....G....", board[4]);
        Assert.Equal(new[] { "...B......", "...B......" }, board[5..7]);
    }

    [Fact]
    public void FullRowAndColumnClearTogetherAndTheirEffectsGo()
    {
        using Play play = Classic("19^3^0", (9, 0));
        // The dot fills the last free cell, which completes row y = 0 (board[9]) and column x = 9;
        // the test checks that both are emptied and that a single ScoreText effect was spawned.
        play.Run("drag left 9 0");
        string show = play.Show();
        Assert.Equal("..........", Play.Board(show)[9]);
        Assert.All(Play.Board(show), row => Assert.Equal('.', row[9]));
        Assert.Contains("PanelSinglePlayer/Score: 21", show);
        Assert.Single(Engine.Roots, go => go.name == "ScoreText(Clone)");

        // Six seconds later the score and line effects are gone, and 21 is stored as Classic's
        // best score.
        play.Run("wait 6");
        Assert.DoesNotContain(Engine.Roots, go => go.name == "ScoreText(Clone)" || go.name == "LineEffect(Clone)");
        Assert.Equal(21, SaveManager.GetBestScore(Enums.ModeGame.CLASSIC));
    }

    [Fact]
    public void ThirdFigurePlacedBringsThreeNew()
    {
        using Play play = Classic("19^19^19", (0, 9), (1, 9), (2, 9), (5, 5), (5, 6), (5, 7), (6, 5), (6, 6), (6, 7), (7, 5), (7, 6), (7, 7));
        // Three top-row dots use up the three slots, while the free 3x3 block from (5, 5) to (7,
        // 7) stays open for the figures dealt next; count_figure_candidate falls to 1 after two
        // drops and is back at 3 once the third dot is placed.
        play.Run("drag left 0 9", "drag bottom 1 9");
        Assert.Equal(1, Generator.GetInstance().count_figure_candidate);
        play.Run("drag right 2 9");
        Assert.Equal(3, Generator.GetInstance().count_figure_candidate);
        Assert.All(Generator.GetInstance().FigureGroups, g => Assert.True(g.isActive && g.current != Enums.FigureForm.NONE));
    }

    [Fact]
    public void NoFigureFittingIsGameOver()
    {
        using Play play = Classic("19^1^0", (0, 0), (0, 2), (2, 0));
        // After the dot at (0, 0), only (0, 2) and (2, 0) are free, and they are not neighbours;
        // the bottom figure, form 1, fits nowhere, so the game ends and Classic's saved map is
        // reset to the string 0.
        play.Run("drag left 0 0");
        Assert.Contains("windows: GameOver", play.Show());
        Assert.Equal("0", SaveManager.GetInstance().SM_getMapReserv(Enums.ModeGame.CLASSIC));
    }

    [Fact]
    public void OnlyATurnedFigureFittingIsMissingRotationsWhenNoneAreLeft()
    {
        (int, int)[] free = { (0, 0), (0, 1), (5, 5), (7, 5), (5, 8) };
        // Once the dot sits at (5, 5), the free cells left are the vertical pair (0, 0) and (0, 1)
        // plus the lone cells (7, 5) and (5, 8). Form 7, the horizontal line of two, fits only
        // when turned, and the default rotations allow that.
        using (Play play = Classic("19^7^0", free))
        {
            play.Run("drag left 5 5");
            Assert.Contains("windows: none", play.Show());
        }
        // With rotations saved as 0, the same board opens RotationsGameOver instead and hides the
        // bottom slot's figure.
        using (Play play = Classic("19^7^0", false, free, new Dictionary<string, object> { ["rotations"] = 0 }))
        {
            play.Run("drag left 5 5");
            Assert.Contains("windows: RotationsGameOver", play.Show());
            Assert.False(Generator.GetInstance().figure_group_bottom.gameObject.activeSelf);
        }
    }

    [Fact]
    public void GameGoesOnAfterRestartAndEachModeKeepsItsOwn()
    {
        using Play play = new Play(seed: 3);
        // Seed 3 decides the dealt figures; whichever one lands at (2, 2) must score, and Restart
        // writes the prefs on quit before starting again from them.
        play.Run("press UICore Button_PlayMode 0", "wait 1", "drag left 2 2");
        string before = play.Show();
        Assert.DoesNotContain("PanelSinglePlayer/Score: 0", before);
        play.Restart();

        // Mode 4, Teleport, keeps its own best score and board, and both are still empty after
        // Classic was played.
        play.Run("press UICore Button_PlayMode 4", "wait 1");
        string teleport = play.Show();
        Assert.Contains("PanelSinglePlayer/BestScore: 0", teleport);
        Assert.All(Play.Board(teleport), row => Assert.Equal("..........", row));

        // Going back to Classic must bring back the board, the score line and the last three lines
        // of show exactly as they were before the restart.
        play.Run("press UICore Button_BackToMenuConfirmed", "press UICore Button_PlayMode 0", "wait 1");
        string after = play.Show();
        Assert.Equal(Play.Board(before), Play.Board(after));
        Assert.Equal(before.Split('\n')[^3..], after.Split('\n')[^3..]);
        Assert.Contains(before.Split('\n').First(l => l.Contains("/Score:")), after);
    }

    [Fact]
    public void StoppingAGameEmptiesItsSlotsSoNoFigureOfItComesBackInAnotherGame()
    {
        using Play play = new Play(new Dictionary<string, object> { ["FigureReservClassic"] = "0^19^19", ["MapReservClassic"] = Play.Map((x, y) => 0) });
        // Classic's saved left slot is 0, an empty slot printed as -. Playing and stopping
        // Teleport first must not put one of its figures there, and after the bottom drop the
        // saved figures read 0^0^19.
        play.Run("press UICore Button_PlayMode 4", "wait 1", "press UICore Button_BackToMenuConfirmed", "press UICore Button_PlayMode 0", "wait 1");
        Assert.Contains("left: -", play.Show());
        play.Run("drag bottom 0 0");
        Assert.Equal("0^0^19", PlayerPrefs.GetString("FigureReservClassic"));
    }

    [Fact]
    public void TheSecondLastFiguresCheckWhileTheLastIsBeingPlacedIsNoGameOver()
    {
        using Play play = Classic("19^19^0", (0, 0), (1, 0), (5, 5));
        // Both drops go straight through Host before any wait, so the check that follows the first
        // drop happens while the second figure is still being placed; the test expects no window
        // to open and three new figures to be dealt.
        Host.Drag("left", 0, 0, 0f);
        Host.Drag("bottom", 1, 0, 0f);
        play.Run("wait 1");
        Assert.Contains("windows: none", play.Show());
        Assert.Equal(3, Generator.GetInstance().count_figure_candidate);
    }

    [Fact]
    public void EveryFormTurnsThroughItsFamilyBackToItself()
    {
        using Play play = new Play();
        // mapFigures holds one entry for each FigureForm value except one.
        Dictionary<Enums.FigureForm, FigureVariantStruct> forms = Generator.GetInstance().mapFigures;
        Assert.Equal(System.Enum.GetValues(typeof(Enums.FigureForm)).Length - 1, forms.Count);
        foreach (var form in forms)
        {
            Enums.FigureForm turned = form.Key;
            // Following nextRotateForm count_rotate_variants times must keep the cell count and
            // land back on the starting form; for example, 3, the vertical line of two, turns into
            // 7, the horizontal one. A form with a single variant is not followed and stays as it
            // is.
            for (int i = 0; i < form.Value.count_rotate_variants; i++)
            {
                if (form.Value.count_rotate_variants > 1)
                    turned = forms[turned].nextRotateForm;
                Assert.Equal(form.Value.listFP.Count, forms[turned].listFP.Count);
            }
            Assert.Equal(form.Key, turned);
        }
    }
}
