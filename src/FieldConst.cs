/// <summary>
/// Field layout constants: x and y offsets, start offsets, and a 10 by 10 map size limit.
/// </summary>
public static class FieldConst {

	public const float xOffset = 0.493f;
	public const float yOffset = 0.493f;

	public const float xStartOffset = 2.22f;
	public const float yStartOffset = 2.13f;

	public const int maxMapSizeX = 10;
	public const int maxMapSizeY = 10;
	
}
