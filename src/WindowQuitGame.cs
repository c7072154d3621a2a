/*
 * Quit confirmation window. Show uses the quit-game strings only when its parameter is exactly -1;
 * any other value, even -2, uses the quit-application strings, and the texts are set before
 * base.Show runs. Cancel closes the window through UICore, while Quit confirms the return to the
 * menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class WindowQuitGame : UIWindow {

	[Header("Settings UI")]
	[SerializeField] private Text labelTitle;
	[SerializeField] private Text labelText;

	[Header("Quit Game")]
	[SerializeField] private string qgTitle;
	[SerializeField] private string qgText;

	[Header("Quit Application")]
	[SerializeField] private string qaTitle;
	[SerializeField] private string qaText;

	public override void Show(int parm = -1){

		if (parm == -1){

			labelTitle.text = qgTitle;
			labelText.text = qgText;

		}else{

			labelTitle.text = qaTitle;
			labelText.text = qaText;

		}

		base.Show(parm);
	}
		
	public void Button_Cancel(){
		UICore.myAddres.WindowClose();
	}

	public void Button_Quit(){
		UICore.myAddres.Button_BackToMenuConfirmed();
	}

}
