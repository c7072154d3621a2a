/// <summary>
/// The columns a player may fill: the whole board, or in a net game the local player's half
/// (player 1 columns 0-4, player 2 columns 5-9).
/// </summary>
public static class GeneratorSubsidiary
{
    public static FieldLength GetFieldLengthX()
    {
        if (!Core.IsNetGame)
            return new FieldLength(0, FieldConst.maxMapSizeX);
        return GetHalfLengthX(PhotonNetwork.player.ID == 1 ? 0 : FieldConst.maxMapSizeX - 1);
    }

    /// <summary>
    /// The columns of the row that holds column x: the whole row, or in a net game that half.
    /// </summary>
    public static FieldLength GetHalfLengthX(int x)
    {
        int half = FieldConst.maxMapSizeX / 2;
        if (!Core.IsNetGame)
            return new FieldLength(0, FieldConst.maxMapSizeX);
        return x < half ? new FieldLength(0, half) : new FieldLength(half, FieldConst.maxMapSizeX);
    }
}
