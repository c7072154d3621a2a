/*
 * Connection-waiting window that fades in through its CanvasGroup and cycles its label through
 * zero to three dots while open. Cancel asks UICore to disconnect and then closes the window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WaitingConnection : UIWindow
{
    [SerializeField] private Text label;
    [SerializeField] private CanvasGroup canvasGroup;

    private string textLabel = "Waiting for connection";

    // Start is called before the first frame update
    void Start()
    {
        // Show has already started the dot loop when it activated the window.
        if (isOpen)
            return;
        isOpen = true;
        StartCoroutine("Animation");
    }

    public override void Show()
    {
        base.Show();
        StartCoroutine("AnimationShow");
        // Both coroutines run on this GameObject, so Unity stops them when HideAnim deactivates
        // it.
        StartCoroutine("Animation");
    }

    public void Button_Cancel()
    {
        UICore.myAddres.Button_Disconnected();

        Close();
    }

    IEnumerator AnimationShow()
    {
        canvasGroup.alpha = 0;

        // Each step adds 0.05, so about 20 steps take the alpha from 0 to full. Each step waits at
        // least 0.01 seconds, so the real speed depends on frame rate.
        while(canvasGroup.alpha < 1.1f)
        {
            canvasGroup.alpha += 0.05f;
            yield return new WaitForSeconds(0.01f);
        }
        
    }

    IEnumerator Animation()
    {
        string dot = ".";

        // i starts at 1 and cycles 1, 2, 3, 0, 1 and so on, giving ".", "..", "..." and "" every
        // 0.4 seconds. The loop ends once isOpen is false.
        int i = 1;

        while(isOpen)
        {
            if(i == 0) {
                dot = string.Empty; }
            else if (i == 1) {
                dot = "."; }
            else if (i == 2) {
                dot = ".."; }
            else if (i == 3) {
                dot = "..."; }

            label.text = textLabel + dot;

            yield return new WaitForSeconds(0.4f);

            ++i;

            if (i == 4)
                i = 0;
        }
    }
}
