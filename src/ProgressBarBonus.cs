using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// How much of the move time that still earns the bonus is left.
/// </summary>
public class ProgressBarBonus : MonoBehaviour
{
    [SerializeField] private Image bar;

    public void SetProgress(float part)
    {
        bar.fillAmount = Mathf.Clamp01(part);
    }
}
