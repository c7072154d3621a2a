using UnityEngine;

namespace Enums{
	/// <summary>
	/// Nine chip skins, in the order of the nine flags of the old "Theme" string.
	/// </summary>
	public enum SkinNode {

		SKIN_0,
		SKIN_1,
		SKIN_2,
		SKIN_3,
		SKIN_4,
		SKIN_5,
		SKIN_6,
		SKIN_7,
		SKIN_8
	}
}
