/*
 * Base for in-game panels: Show and Hide switch the GameObject and keep isOpen in step. UpdateUI
 * is an empty hook that subclasses override to refresh their labels.
 */
using UnityEngine;

public class UIPanelWindow : MonoBehaviour
{
    protected bool isOpen;

    public bool IsOpen { get { return isOpen; } }

    public virtual void Show()
    {
        gameObject.SetActive(true);
        isOpen = true;
    }
        
    public virtual void Hide()
    {
        gameObject.SetActive(false);
        isOpen = false;
    }


    public virtual void UpdateUI()
    { }
}
