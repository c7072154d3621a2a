/*
 * Bit flags; GameAndActor combines Game (1) and Actor (2) into 3.
 */
using UnityEngine;

[System.Flags]
public enum PropertyTypeFlag : byte {
	None = 0,
	Game = (1 << 0),
	Actor = (1 << 1),
	GameAndActor = (Game | Actor),
}
