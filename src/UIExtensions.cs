/*
 * Text extension that sets a label's content and plays a short pop: an instant scale to 1.2 x 1.3,
 * then a 0.4 second tween back to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public static class UIExtensions
{
    public static void SetTextAnim(this Text label, string newText)
    {
        label.text = newText;

        Transform transformLabel = label.GetComponent<Transform>();
        transformLabel.DOScale(new Vector3(1.2f, 1.3f, 1f), 0);
        transformLabel.DOScale(new Vector3(1f, 1f, 1f), 0.4f);
    }
}
