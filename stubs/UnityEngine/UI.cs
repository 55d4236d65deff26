// Stand-in for Unity's UI components (UnityEngine.UI): they keep their values; a Button's click
// runs its onClick listeners, a Slider or InputField tells its listeners of a new value.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        /// <summary>
        /// A plain field here, so an unset material reads as null; Unity's Graphic.material getter
        /// returns the default material instead.
        /// </summary>
        public Material material;
    }

    public class Text : Graphic
    {
        [SerializeField]
        string m_Text = string.Empty;

        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? string.Empty; }
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField]
        ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
            set { m_OnClick = value; }
        }

        /// <summary>A player's click: only an active, interactable button reacts.</summary>
        public bool Click()
        {
            if (!isActiveAndEnabled || !interactable)
            {
                return false;
            }
            m_OnClick.Invoke();
            return true;
        }
    }

    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        [SerializeField]
        float m_MinValue;
        [SerializeField]
        float m_MaxValue = 1f;
        [SerializeField]
        float m_Value;
        public bool wholeNumbers;
        public SliderEvent onValueChanged = new SliderEvent();

        public float minValue
        {
            get { return m_MinValue; }
            set
            {
                m_MinValue = value;
                Set(m_Value);
            }
        }

        public float maxValue
        {
            get { return m_MaxValue; }
            set
            {
                m_MaxValue = value;
                Set(m_Value);
            }
        }

        /// <summary>Kept between minValue and maxValue, whole when wholeNumbers is set.</summary>
        public float value
        {
            get { return m_Value; }
            set { Set(value); }
        }

        void Set(float input)
        {
            float v = input < m_MinValue ? m_MinValue : (input > m_MaxValue ? m_MaxValue : input);
            if (wholeNumbers)
            {
                v = Mathf.RoundToInt(v);
            }
            if (v == m_Value)
            {
                return;
            }
            m_Value = v;
            onValueChanged.Invoke(v);
        }
    }

    public class InputField : Selectable
    {
        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [SerializeField]
        string m_Text = string.Empty;
        public OnChangeEvent onValueChanged = new OnChangeEvent();

        public string text
        {
            get { return m_Text; }
            set
            {
                // Null becomes empty as in Unity, but this stub applies no character limit or
                // content validation before it stores the text and notifies listeners.
                string v = value ?? string.Empty;
                if (v == m_Text)
                {
                    return;
                }
                m_Text = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class Outline : Behaviour
    {
    }
}
