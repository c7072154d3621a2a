/// <summary>
/// Byte-sized receiver groups: others, all, or only the master client.
/// </summary>
public enum ReceiverGroup : byte
{
    Others = 0,
    All = 1,
    MasterClient = 2
}
