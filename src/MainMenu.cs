/*
 * Main menu panel that shows the heart, crystal and rotation counts and routes its buttons to
 * single-player mode, the network settings window, or store pages opened through
 * Application.OpenURL.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : UIPanelWindow
{
    [Header("Managers Top Panel Label")]
    [SerializeField] private HeartLabel labelHeart;
    [SerializeField] private Text labelCrystal;
    [SerializeField] private Text labelRotate;
    
    // Start is called before the first frame update
   
    private void Start()
    {
        // Fills the counters once on start; later changes need another UpdateUI call.
        UpdateUI();
    }

    public override void UpdateUI()
    {
        labelHeart.SetNumber(false);

        labelCrystal.text = StaticUserData.Cristals.ToString();
        labelRotate.text = StaticUserData.Rotation.ToString();
    }

    public void Button_SinglePlayer()
    {
        UICore.myAddres.OpenModeGame();
    }

    public void Button_MultiPlayer()
    {
        UICore.myAddres.WindowOpen("NetSettings");
    }

    public void Button_Like()
    {
        Application.OpenURL("market://details?id=" + "com.PeldaBex.BlockPuzzleDiamond");
    }

    public void Button_MoreGame()
    {
        Application.OpenURL("market://search?q=pub:" + "Sample Studio Crew");
    }
}
