/*
 * In-game multiplayer panel that refreshes the rotate button and the score display. It also shows
 * short-lived travel-time numbers and a bonus counter. Travel-time labels fade out through a
 * DOTween color tween.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PanelMultiPlayer : UIPanelWindow
{
    [SerializeField] private UINetGameScore playerUISettings;
    [SerializeField] private ProgressBarBonus bonusBar;
    [SerializeField] private ButtonRotate buttonRotate;

    [SerializeField] private Image imageCountBonus;
    [SerializeField] private Text textCountBonus;

    [SerializeField] private List<Text> LabelTravelTime = new List<Text>();

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public override void Show()
    {
        base.Show();

        // The bonus image starts fully transparent and the counter starts empty until
        // SetCountBonus is called.
        imageCountBonus.color = new Color(1f, 1f, 1f, 0f);        
        textCountBonus.text = string.Empty;

        UpdateUI();

        playerUISettings.SetNickName();
    }

    public override void UpdateUI()
    {
        buttonRotate.UIUpdate();

        playerUISettings.UpdateScore();
    }

    /// <summary>
    /// id is 1-based, so id 1 writes LabelTravelTime[0]. The label is set to 80% opacity and faded
    /// to zero over 0.8 seconds. Calls after game over are ignored.
    /// </summary>
    public void SetTravelTime(int id, int time)
    {
        if (Core.IsGameOver) { return; }
        LabelTravelTime[id - 1].text = time.ToString();
        LabelTravelTime[id - 1].color = new Color(1f, 1f, 1f, 0.8f);
        LabelTravelTime[id - 1].DOColor(new Color(1f, 1f, 1f, 0.0f), 0.8f);
    }

    public void SetCountBonus(int n)
    {
        // An alpha of 50 out of 255, roughly 20% opacity, makes the bonus image visible but faint.
        imageCountBonus.color = new Color32(255, 255, 255, 50);
        textCountBonus.text = n.ToString();
    }
}
