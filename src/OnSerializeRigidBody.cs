/// <summary>
/// Options what to synchronize for a RigidBody when observed by a PhotonView.
/// </summary>
/// <remarks>When a PhotonView observes a rigidbody, this defines what to actually synchronize.</remarks>
public enum OnSerializeRigidBody
{
    /// <summary>Synchronize only the Rigidbody's velocity.</summary>
    OnlyVelocity,

    /// <summary>Synchronize only the Rigidbody's angularVelocity.</summary>
    OnlyAngularVelocity,

    /// <summary>Synchronize both Rigidbody values: velocity and angularVelocity.</summary>
    All
}
