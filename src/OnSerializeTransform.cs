/// <summary>
/// Options what to synchronize for a Transform when observed by a PhotonView.
/// </summary>
/// <remarks>When a PhotonView observes a transform, this defines what to actually synchronize.</remarks>
public enum OnSerializeTransform
{
    /// <summary>Synchronize only the Transform position.</summary>
    OnlyPosition,

    /// <summary>Synchronize only the Transform rotation.</summary>
    OnlyRotation,

    /// <summary>Synchronize only the Transform scale.</summary>
    OnlyScale,

    /// <summary>Synchronize both Transform values: position and rotation.</summary>
    PositionAndRotation,

    /// <summary>Synchronize all available Transform values, including changes to scale.</summary>
    All
}
