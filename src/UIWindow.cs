/*
 * Base for modal windows. Show activates the window and marks it open. Close either hides the
 * window at once or, when an Animator exists, fires its "Hide" trigger. HideAnim deactivates the
 * window, clears isOpen and reports the close to UICore. With an Animator, the window counts as
 * open until something calls HideAnim.
 */
using UnityEngine;

public class UIWindow : MonoBehaviour
{
    protected bool isOpen;

    protected Animator animator;

    public bool IsOpen { get { return isOpen; } }

    private void Awake() 
    {
        animator = GetComponent<Animator>();
    }

    /// <summary>
    /// The int overload lets windows be opened with a tab argument; the base ignores it and calls
    /// the plain Show.
    /// </summary>
    public virtual void Show(int parm = -1)
    {
        Show();
    }

    public virtual void Show()
    {        
        gameObject.SetActive(true);
        isOpen = true;
    }

    public virtual void Close()
    {
        if(animator == null)
        {
            HideAnim();        
        }
        else
        {
            animator.SetTrigger("Hide");
        }
    }

    /// <summary>
    /// Выключает визуализацию окна
    /// </summary>
    public void HideAnim()
    {
        gameObject.SetActive(false);
        isOpen = false;
        UICore.myAddres.WindowClosed(this);
    }

    public virtual void UpdateUI()
    { }
}
