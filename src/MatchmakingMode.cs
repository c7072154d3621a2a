/// <summary>
/// Affects how the server distributes new players onto multiple instances of matching rooms.
/// </summary>
public enum MatchmakingMode : byte
{
    /// <summary>
    /// Fills up rooms (oldest first) to get players together as fast as possible. Default.
    /// </summary>
    FillRoom = 0,

    /// <summary>
    /// Distributes players across available rooms sequentially.
    /// </summary>
    SerialMatching = 1,

    /// <summary>
    /// Picks rooms by random when clients join randomly.
    /// </summary>
    RandomMatching = 2
}
