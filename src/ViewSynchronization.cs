/// <summary>
/// Options list for observed component synchronization (reliability, time-based, changes only)
/// </summary>
public enum ViewSynchronization
{
    /// <summary>Turns synchronization for this PhotonView off.</summary>
    Off,

    /// <summary>Changes are sent using reliable sends.</summary>
    ReliableDeltaCompressed,

    /// <summary>Data is sent unreliably.</summary>
    Unreliable,

    /// <summary>Data is sent unreliably when it changes.</summary>
    UnreliableOnChange
}
