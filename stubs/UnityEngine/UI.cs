// Stand-in for Unity's UI (UnityEngine.UI), its event system (UnityEngine.EventSystems) and its
// saved event listeners (UnityEngine.Events). Only the members the game and its host call.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>A listener as the editor saves it: a target object and a method name.</summary>
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        [SerializeField] private List<PersistentCall> persistentCalls = new List<PersistentCall>();

        /// <summary>Host: what the editor does when a method is picked for the event.</summary>
        public void AddPersistentListener(Object target, string methodName)
        {
            persistentCalls.Add(new PersistentCall { target = target, methodName = methodName });
        }

        public void Invoke(T0 arg)
        {
            foreach (PersistentCall call in persistentCalls.ToArray())
                Engine.CallListener(call.target, call.methodName, arg);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable { }

    /// <summary>A change of isOn calls onValueChanged; turning on a toggle that stands active in a
    /// group turns the group's other active toggles off.</summary>
    public class Toggle : Selectable
    {
        [SerializeField] private bool m_IsOn;
        public ToggleGroup group;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value)
                    return;
                m_IsOn = value;
                if (value && group != null && gameObject.activeInHierarchy)
                    foreach (Toggle other in Engine.FindAll<Toggle>())
                        if (other != this && other.group == group)
                            other.isOn = false;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class ToggleGroup : MonoBehaviour { }

    public class InputField : Selectable
    {
        [SerializeField] private string m_Text = "";
        public UnityEvent<string> onValueChanged = new UnityEvent<string>();

        public string text
        {
            get { return m_Text; }
            set
            {
                if (m_Text == value)
                    return;
                m_Text = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content;
    }
}
