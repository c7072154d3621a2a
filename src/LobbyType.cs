/// <summary>
/// Type of Lobby on which a room gets listed or from which the client wants to get room-listings.
/// </summary>
public enum LobbyType : byte
{
    /// <summary>
    /// The default lobby.
    /// </summary>
    Default = 0,

    /// <summary>
    /// Lobby where clients can send join requests with a filter.
    /// </summary>
    SqlLobby = 2,

    /// <summary>
    /// Lobby for asynchronous random matchmaking.
    /// </summary>
    AsyncRandomLobby = 3
}
