/*
 * Shows and hides the rotation panel through the "show" and "hide" animator triggers, and
 * HideAnimationFinish deactivates the whole object.
 */
using UnityEngine;

public class Rotation_Panel : MonoBehaviour {

    public Animator anim_top_panel;

	// Use this for initialization
	void Start () {
		
	}
	
    public void PanelShow() {
        anim_top_panel.SetTrigger("show");
    }

    public void PanelHide() {
        anim_top_panel.SetTrigger("hide");
    }

    public void HideAnimationFinish() {
        gameObject.SetActive(false);
    }
}
