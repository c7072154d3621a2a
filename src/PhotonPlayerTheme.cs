using ExitGames.Client.Photon;

/// <summary>
/// A player's theme, published to the other player as a custom property.
/// </summary>
public static class PhotonPlayerTheme
{
    public const string ThemeProp = "theme";

    public static int GetTheme(this PhotonPlayer player)
    {
        object theme;
        return player.CustomProperties.TryGetValue(ThemeProp, out theme) ? (int)theme : 0;
    }

    public static void SetTheme(this PhotonPlayer player, int theme)
    {
        Hashtable properties = new Hashtable();
        properties[ThemeProp] = theme;
        player.SetCustomProperties(properties);
    }
}
