/*
 * Tab toggle helper that asks its window to show tab idTab when the toggle turns on, and plays a
 * tab sound on pointer release.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TabControl : MonoBehaviour, IPointerUpHandler
{
    [SerializeField] private GameObject windowObject;
    [SerializeField] private int idTab;

    public void ToggleClick(bool isOn)
    {
        if(isOn && windowObject != null)
        {
            // SendMessage calls Show by name, so the window needs a Show that accepts an int, such
            // as UIWindow.Show(int).
            windowObject.SendMessage("Show", idTab);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        SoundController.myAddress.Play("Tab");
    }
}
