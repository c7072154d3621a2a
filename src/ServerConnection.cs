/// <summary>
/// Types of servers the client connects to.
/// </summary>
public enum ServerConnection
{
    /// <summary>
    /// The Master Server.
    /// </summary>
    MasterServer,

    /// <summary>
    /// The Game Server, which hosts a room and actual gameplay.
    /// </summary>
    GameServer,

    /// <summary>
    /// The Name Server.
    /// </summary>
    NameServer,
}
