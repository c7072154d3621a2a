using UnityEngine;

namespace Enums{
	/// <summary>
	/// Window kinds the UI can open, including several for network matches.
	/// </summary>
	public enum WindowType {

		ModeGame,
		Store,
		Themes,
		GameOver,
		GmOvRotations,
		NetPlaySettings,
		NetConnection,
		NetfPlayerDisconnected,
		NetGameOver,
		NetVictory
	}
}
