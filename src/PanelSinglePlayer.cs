/*
 * Single-player in-game panel showing crystals, the current score, the best score for the current
 * game mode, and the rotate button state.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelSinglePlayer : UIPanelWindow
{
    [Header("Managers Top Panel")]
    [SerializeField] private Text labelCrystal;
    [SerializeField] private Text labelScore;
    [SerializeField] private Text labelBestScore;

    [Space]
    [SerializeField] private ButtonRotate buttonRotate;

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

        // Every Show refreshes the values, so the panel opens with current numbers.
        UpdateUI();
    }

    public override void UpdateUI()
    {
        labelCrystal.text = StaticUserData.Cristals.ToString();
        labelScore.text = StaticUserData.score.ToString();

        // The best score is looked up per mode from Core.GetModeGame, so changing modes changes
        // which record is shown.
        labelBestScore.text = StaticUserData.GetBestScore(Core.GetModeGame).ToString();

        buttonRotate.UIUpdate();
    }
}
