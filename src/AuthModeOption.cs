/// <summary>
/// Options for authentication modes. AuthOnce or Auth
/// </summary>
public enum AuthModeOption
{
    /// <summary>Authentication values are send with every connect (and encrypted with the handshake).</summary>
    Auth,

    /// <summary>Authentication values are send only a single time by Name Server.</summary>
    AuthOnce,

    /// <summary>Authentication values are send only a single time by Name Server over encrypted connection (https).</summary>
    AuthOnceWss
}
