/*
 * Makes a bonus button pulse and fires its bonus click once. Start schedules Anim after two
 * seconds, and each Anim tweens the scale toward 1.3 and reschedules itself, but only while the
 * object is active and still clickable. A press shrinks the button, a release sends
 * "Button_ClickBonus" to clickObject, and OnEnable makes it clickable again.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonNetEGBonus : MonoBehaviour, IPointerUpHandler, IPointerDownHandler
{
    [SerializeField]
    private GameObject       clickObject;
    [SerializeField]
    private AnimationCurve   animCurve;
    private float            animTime = 1f;
    private bool             Click = true;
    
    void Awake()
    {
       
    }

    void Start()
    {
        Invoke("Anim", animTime*2);
    }

    void Anim()
    {
        if (gameObject.activeSelf && Click)
        {
            transform.DOScale(1.3f, 1f).SetEase(animCurve);
            // The next pulse comes 2.5 to 4.5 seconds later: a random 1.5 to 3.5 plus animTime of
            // 1.
            float delay = Random.Range(1.5f, 3.5f);
            delay += animTime;
            Invoke("Anim", delay);
        }
    }

    private void OnEnable()
    {
        Click = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (Click)
        {
            transform.localScale = Vector3.one;
            clickObject.SendMessage("Button_ClickBonus");
            Click = false;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (Click)
        {
            // Pausing the running tween keeps it from overwriting the pressed 0.9 scale.
            transform.DOPause();
            transform.localScale = new Vector3(0.9f, 0.9f, 1);
        }
    }
    
}
