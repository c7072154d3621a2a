/*
 * Hides the store panel through the "hide" animator trigger, HideAnimationFinish deactivates the
 * object, and PanelShow has no effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class Store_Panel : MonoBehaviour {

    public Animator anim_top_panel;
    public Text cristal_count_txt;

	// Use this for initialization
	void Start () {
	
	}

    public void PanelShow() {
    }

    public void PanelHide() {
        anim_top_panel.SetTrigger("hide");     
    }

    public void HideAnimationFinish() {
        gameObject.SetActive(false);
    }

}
