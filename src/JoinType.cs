/// <summary>
/// Available Join room operations.
/// </summary>
internal enum JoinType
{
    /// <summary>Operation CreateRoom.</summary>
    CreateRoom,

    /// <summary>Operation JoinRoom.</summary>
    JoinRoom,

    /// <summary>Operation JoinRandomRoom.</summary>
    JoinRandomRoom,

    /// <summary>Operation JoinOrCreateRoom.</summary>
    JoinOrCreateRoom,
}
