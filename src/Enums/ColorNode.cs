/*
 * Node colors; NONE comes first, so it is the default value.
 */
using UnityEngine;

namespace Enums{
	public enum ColorNode {

		NONE,
		GREY,
		GREEN,
		BLUE,
		YELLOW,
		RED
	}
}
