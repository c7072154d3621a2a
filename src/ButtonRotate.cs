using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the rotations left; a press turns the free figures for one rotation.
/// </summary>
public class ButtonRotate : MonoBehaviour
{
    [SerializeField] private Text labelRotation;

    public void UIUpdate()
    {
        labelRotation.text = StaticUserData.Rotation.ToString();
    }

    /// <summary>
    /// Only in a game, with no window open and rotations left; the rotation is spent when at least
    /// one figure turns.
    /// </summary>
    public void Button_Rotate()
    {
        if (!Core.IsGame || UICore.myAddres.IsWindowOpen || StaticUserData.Rotation <= 0)
            return;

        bool isRotate = false;
        foreach (FigureGroup group in Generator.GetInstance().FigureGroups)
        {
            if (group.isActive && group.IsCheck() && group.nextRotateForm != Enums.FigureForm.NONE)
            {
                group.RotateAnim();
                isRotate = true;
            }
        }

        if (isRotate)
        {
            StaticUserData.Rotation--;
            UICore.myAddres.UIUpdate();
        }
    }
}
