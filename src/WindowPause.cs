/*
 * Pause window: a negative parameter enables the Restart and Theme buttons, and any other value
 * disables both.
 */
using UnityEngine;
using UnityEngine.UI;

public class WindowPause : UIWindow {

	[SerializeField] private Button buttonRestart;
	[SerializeField] private Button buttonTheme;

	public override void Show (int parm = -1) {
		base.Show(parm);

		if (parm < 0){

			buttonRestart.interactable = true;
			buttonTheme.interactable = true;

		}else{

			buttonRestart.interactable = false;
			buttonTheme.interactable = false;

		}

	}
}
