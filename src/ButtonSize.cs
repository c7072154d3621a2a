/*
 * Gives UI buttons a press effect: a press scales them to minSize, and a release restores the
 * scale captured in Awake, optionally playing the button sound. Also defines a comparer that
 * orders objects left to right by their anchored x position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonSize : MonoBehaviour, IPointerUpHandler, IPointerDownHandler
{
    private RectTransform rTransform;

    public float minSize = 0.9f;
    public float normSize = 1;
    [SerializeField] bool PlaySound = true;

    void Awake()
    {
        rTransform = GetComponent<RectTransform>();
        // Replaces the inspector value of normSize with the starting x scale, so a release returns
        // the button to its original size.
        normSize = rTransform.localScale.x;
    }

    void Start()
    {

    }

    

    public void OnPointerUp(PointerEventData eventData)
    {
        if (PlaySound)
        {
            SoundController.myAddress.PlayButton();
        }
        rTransform.localScale = new Vector3(normSize, normSize, normSize);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        rTransform.localScale = new Vector3(minSize, minSize, minSize);
    }
}

/// <summary>
/// Returns -1, 0 or 1 by anchored x. Both objects need a RectTransform.
/// </summary>
class SortListCrystal : IComparer<GameObject> {
    public int Compare(GameObject o1, GameObject o2) {
        float x1 = o1.GetComponent<RectTransform>().anchoredPosition.x;
        float x2 = o2.GetComponent<RectTransform>().anchoredPosition.x;
        if (x1 > x2)
            return 1;
        if (x1 < x2)
            return -1;
        return 0;
    }
}
