/// <summary>
/// A number of constants used when setting up encryption with Photon Cloud.
/// </summary>
/// <remarks>
/// Used to setup encryption
/// </remarks>
public static class EncryptionDataParameters
{
    /// <summary>Key for encryption mode in EncryptionData dictionary.</summary>
    public const byte Mode = 0;

    /// <summary>Key for first secret in EncryptionData dictionary.</summary>
    public const byte Secret1 = 1;

    /// <summary>Key for second secret in EncryptionData dictionary.</summary>
    public const byte Secret2 = 2;   
}

/// <summary>
/// The members carry explicit numbers, 0 and 10, so the value for each mode stays fixed if members
/// are reordered or added.
/// </summary>
public enum EncryptionMode
{
    PayloadEncryption = 0,

    DatagramEncryption = 10
}
