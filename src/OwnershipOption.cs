/// <summary>
/// Defines if ownership of a PhotonView is fixed, can be requested or simply taken.
/// </summary>
public enum OwnershipOption
{
    /// <summary>Ownership is fixed. It will always remain with the creator or current owner.</summary>
    Fixed = 0,

    /// <summary>Ownership can be taken away from the current owner.</summary>
    Takeover = 1,

    /// <summary>Ownership can be requested from the current owner.</summary>
    Request = 2
}
