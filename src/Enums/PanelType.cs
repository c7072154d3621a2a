/*
 * Top-level UI panels: main menu, single player and multiplayer.
 */
using UnityEngine;

namespace Enums{
	public enum PanelType {

		MainMenu,
		SinglePlayer,
		MultiPlayer
	}
}
