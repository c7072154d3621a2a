/*
 * Starts the Breake, DayNight, BarkBeetle and Teleport modes, numbered 1 to 4 on Button_PlayMode,
 * and checks each mode's own events on the board that show prints. Mode saves a mode's figures and
 * map under keys built from its name, and Count tallies board characters of the given kinds. In
 * those characters X is a locked cell or a mushroom, and G, B, Y and R are coloured cells.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>The events of the four other single-player modes.</summary>
public class ModeTests
{
    /// <summary>
    /// The mode's name is appended to FigureReserv and MapReserv, so the saved game goes to that
    /// mode's keys only.
    /// </summary>
    static Play Mode(int mode, string name, string figures, string map, int seed = 1)
    {
        Play play = new Play(new Dictionary<string, object> { ["FigureReserv" + name] = figures, ["MapReserv" + name] = map }, seed);
        play.Run("press UICore Button_PlayMode " + mode, "wait 1");
        return play;
    }

    static int Count(string show, string colors)
    {
        return string.Join("", Play.Board(show)).Count(c => colors.Contains(c));
    }

    [Fact]
    public void TeleportEmptiesAFilledCellAndLocksAFreeOneAfterSomeMovesThatClearNothing()
    {
        using Play play = Mode(4, "Teleport", "19^19^19", Play.Map((x, y) => y == 5 && x < 4 ? 3 : 0));
        // The map has four blue cells at y = 5, x 0 to 3, and the three dots complete no line.
        // Each lock comes with one coloured cell emptied, so with one lock 4 + 3 - 1 = 6 coloured
        // cells remain.
        play.Run("drag left 0 0", "drag bottom 2 2", "drag right 4 4");
        string show = play.Show();
        int locked = Count(show, "X");
        Assert.InRange(locked, 1, 3);
        Assert.Equal(4 + 3 - locked, Count(show, "GBYR"));
    }

    /// <summary>Seed 5 empties a cell and would lock that very one.</summary>
    [Fact]
    public void TeleportNeverLocksTheCellItJustEmptied()
    {
        (int, int)[] free = { (0, 0), (1, 0), (0, 1), (1, 1) };
        using Play play = Mode(4, "Teleport", "19^19^19", Play.Map((x, y) => free.Contains((x, y)) ? 0 : 2), 5);
        play.Run("drag left 0 0");
        string show = play.Show();
        string[] board = Play.Board(show);
        // Each node's isBusy must match the printed board, and the saved Teleport map must equal
        // the board read back through .XGBYR, where a character's index is its map value.
        foreach (Node node in Generator.GetInstance().mapNodes)
            Assert.Equal(board[9 - node.mapPos.y][node.mapPos.x] == '.', !node.isBusy);
        Assert.Equal(Play.Map((x, y) => ".XGBYR".IndexOf(board[9 - y][x])), SaveManager.GetInstance().SM_getMapReserv(Enums.ModeGame.TELEPORT));
    }

    [Fact]
    public void DayAndNightSwitchOnTheTwentiethMoveThatClearsNothing()
    {
        using Play play = Mode(2, "DayNight", "19^19^19", Play.Map((x, y) => y == 0 && x > 0 ? 3 : 0));
        // Setting the counter to 19 makes the next move that clears nothing the twentieth. The dot
        // at (0, 0) completes row y = 0 and leaves the counter at 19; the dot at (5, 5) clears
        // nothing, brings night and sets the counter back to 0.
        Generator.GetInstance().count_hod_for_daynight_mode = 19;
        play.Run("drag left 0 0");
        Assert.DoesNotContain("\nnight\n", play.Show());
        Assert.Equal(19, Generator.GetInstance().count_hod_for_daynight_mode);

        play.Run("drag bottom 5 5");
        Assert.Contains("\nnight\n", play.Show());
        Assert.Equal(0, Generator.GetInstance().count_hod_for_daynight_mode);

        // Retry starts the mode again by day.
        play.Run("press UICore Button_Retry");
        Assert.DoesNotContain("\nnight\n", play.Show());
    }

    [Fact]
    public void BarkBeetleStartsWithMushroomsThatStoppingRemoves()
    {
        using Play play = new Play();
        play.Run("press UICore Button_PlayMode 3");
        // Four X cells, the mushrooms, are on the board from the start, and stopping the game
        // leaves no node busy.
        Assert.Equal(4, Count(play.Show(), "X"));

        play.Run("press UICore Button_BackToMenuConfirmed");
        Assert.All(Generator.GetInstance().mapNodes.Cast<Node>(), n => Assert.False(n.isBusy));
    }

    [Fact]
    public void BreakeStartsWithFilledCellsAndNoFullLine()
    {
        using Play play = new Play();
        play.Run("press UICore Button_PlayMode 1");
        string[] board = Play.Board(play.Show());
        // Breake starts with 1 to 12 coloured cells, no locked ones, and neither a full row nor a
        // full column.
        Assert.InRange(Count(play.Show(), "GBYR"), 1, 12);
        Assert.Equal(0, Count(play.Show(), "X"));
        Assert.DoesNotContain(board, row => !row.Contains('.'));
        Assert.DoesNotContain(Enumerable.Range(0, 10), x => board.All(row => row[x] != '.'));
    }
}
