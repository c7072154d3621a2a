/*
 * Holds inspector references for the play screen: the top panel and button animators, the
 * exclamation mark, the gift and score effects, the map border and the gift fill image.
 */
using UnityEngine;
using UnityEngine.UI;

public class Play_Panel : MonoBehaviour {

    public Animator anim_top_panel;
    public Animator anim_buttons;
    public GameObject exclamation_mark;
	public GameObject effect_gift;
	public ParticleSystem effect_score;
    public GameObject border_map;
    public Image gift_fill_progress;


    // Use this for initialization
    void Start () {
	    

	}

    public void PanelShow() {
        
    }

    public void PanelHide() {
        
    }

    void Hide() {
    }


    public void InitFigureLight() {
        
    }
}
