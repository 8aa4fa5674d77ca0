// Stands in for Unity's uGUI components (UnityEngine.UI): they hold their state, and their events call listeners on change.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// Layout is inert here: preferredWidth stays 0, and SetNativeSize and SetLayoutHorizontal do
    /// nothing, unlike Unity, which sizes from the sprite and the content.
    /// </summary>
    public abstract class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Image : Graphic
    {
        Sprite overridden;

        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1;
        public float preferredWidth => 0;

        public Sprite overrideSprite
        {
            get { return overridden != null ? overridden : sprite; }
            set { overridden = value; }
        }

        public void SetNativeSize()
        {
        }
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
        public Image image => GetComponent<Image>();
    }

    public class Button : Selectable
    {
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

        public class ButtonClickedEvent : UnityEvent
        {
        }
    }

    public class Toggle : Selectable
    {
        bool on;

        public ToggleEvent onValueChanged { get; } = new ToggleEvent();

        public bool isOn
        {
            get { return on; }
            set
            {
                if (on != value)
                {
                    on = value;
                    onValueChanged.Invoke(value);
                }
            }
        }

        public class ToggleEvent : UnityEvent<bool>
        {
        }
    }

    public class Slider : Selectable
    {
        float min, max = 1, current;

        public float minValue
        {
            get { return min; }
            set { min = value; this.value = current; }
        }

        public float maxValue
        {
            get { return max; }
            set { max = value; this.value = current; }
        }

        /// <summary>
        /// This clamps as Unity does, but there is no onValueChanged event to fire.
        /// </summary>
        public float value
        {
            get { return current; }
            set { current = Math.Max(min, Math.Min(max, value)); }
        }
    }

    public class InputField : Selectable
    {
        public string text { get; set; } = "";
    }

    public class Dropdown : Selectable
    {
        public List<OptionData> options { get; } = new List<OptionData>();
        /// <summary>
        /// Unlike Unity, setting value neither clamps it to the options nor raises onValueChanged,
        /// which is absent here.
        /// </summary>
        public int value { get; set; }

        public void ClearOptions()
        {
            options.Clear();
            value = 0;
        }

        public void AddOptions(List<OptionData> list)
        {
            options.AddRange(list);
        }

        public void SetValueWithoutNotify(int input)
        {
            value = Math.Max(0, Math.Min(input, options.Count - 1));
        }

        public class OptionData
        {
            public string text;

            public OptionData(string text)
            {
                this.text = text;
            }
        }
    }

    public class ScrollRect : MonoBehaviour
    {
        public float verticalNormalizedPosition { get; set; }
    }

    public class ContentSizeFitter : MonoBehaviour
    {
        public void SetLayoutHorizontal()
        {
        }
    }
}
