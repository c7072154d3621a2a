/// <summary>
/// Options for how to join a room, sent when the op is called.
/// </summary>
public enum JoinMode : byte
{
    /// <summary>The basic join.</summary>
    Default = 0,

    /// <summary>Creates the room if it does not exist, then joins it.</summary>
    CreateIfNotExists = 1,

    /// <summary>Joins the room, or rejoins it when the player was in it before.</summary>
    JoinOrRejoin = 2,

    /// <summary>Only rejoins a returning player to the room.</summary>
    RejoinOnly = 3,
}
