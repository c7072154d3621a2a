using UnityEngine;

namespace Enums{
	/// <summary>
	/// Ten themes and ten backgrounds; SKIN_0 is the default, owned from the start.
	/// </summary>
	public enum SkinGraphics {

		SKIN_0,
		SKIN_1,
		SKIN_2,
		SKIN_3,
		SKIN_4,
		SKIN_5,
		SKIN_6,
		SKIN_7,
		SKIN_8,
		SKIN_9
	}
}
