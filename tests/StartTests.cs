/*
 * Checks a new player's first screen: the starting counts on the main menu, and the single-player
 * button opening the mode choice window.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void NewPlayerSeesMainMenuAndOpensModeChoice()
    {
        using Play play = new Play();
        string menu = play.Show();
        Assert.Contains("panel: MainMenu", menu);
        Assert.Contains("MainMenu/Hearts/Number: 5", menu);
        Assert.Contains("MainMenu/Crystals: 5", menu);
        Assert.Contains("MainMenu/Rotations: 10", menu);

        play.Run("press MainMenu Button_SinglePlayer");
        Assert.Contains("windows: ModeGame", play.Show());
    }
}
