/*
 * Game modes; CLASSIC comes first, so it is the default value.
 */
using UnityEngine;

namespace Enums{
	public enum ModeGame {

		CLASSIC,
		BREAKE,
		DAYNIGHT,
		BARK_BEETLE,
		TELEPORT,
		NET
	}
}
