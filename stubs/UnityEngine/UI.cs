// Stand-in for Unity UI (UnityEngine.UI) and UnityEngine.Events: Image, Text, Slider, RawImage, Button, UnityEvent.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> mCalls = new List<UnityAction>();
        public void AddListener(UnityAction call) => mCalls.Add(call);
        public void Invoke() { foreach (var c in mCalls.ToArray()) c(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> mCalls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => mCalls.Add(call);
        public void Invoke(T0 arg0) { foreach (var c in mCalls.ToArray()) c(arg0); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        float mFill = 1;
        public float fillAmount { get => mFill; set => mFill = Mathf.Clamp01(value); }
        public void SetNativeSize()
        {
            if (sprite != null && transform is RectTransform rt) rt.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }

    public class Text : Graphic
    {
        public string text = "";
        public Font font;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Slider : Behaviour
    {
        /// <summary>
        /// Changing minValue or maxValue does not re-clamp value, and there is no onValueChanged,
        /// unlike Unity's Slider.
        /// </summary>
        public float minValue = 0;
        public float maxValue = 1;
        float mValue;
        public float value { get => mValue; set => mValue = Mathf.Clamp(value, minValue, maxValue); }
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}
