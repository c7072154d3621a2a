/// <summary>Connection state of the client.</summary>
public enum ConnectionState
{
    /// <summary>Client is not connected.</summary>
    Disconnected,

    /// <summary>Client sent the connect-call to a server but is not yet connected.</summary>
    Connecting,

    /// <summary>Client is connected to a server.</summary>
    Connected,

    /// <summary>Client is disconnecting from a server.</summary>
    Disconnecting,

    /// <summary>Client is connected and initializes the application.</summary>
    InitializingApplication
}
