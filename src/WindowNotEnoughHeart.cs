/*
 * Open_Shop closes this window, keeps the requested tab, then after 0.5 s asks UICore to open the
 * shop on that tab.
 */
using UnityEngine;
using UnityEngine.UI;

public class WindowNotEnoughHeart : UIWindow {

	private int openTab;

	public override void Show (int parm = -1) {
		base.Show (parm);
	}

	public void Open_Shop(int idTab){
		Close();
		openTab = idTab;
		Invoke("InvokeOpenShop", 0.5f);
	}

	private void InvokeOpenShop(){
		UICore.myAddres.OpenWindow_Shop(openTab);
	}

}
