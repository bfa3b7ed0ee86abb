// Stand-in for UnityEngine.UI's Text, Image, Button, Toggle and ScrollRect, and for
// UnityEngine.Events' UnityEvent: nothing is drawn; `show` prints what would be seen.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public abstract class UnityEventBase
    {
        internal abstract UnityEventBase CloneWith(Func<Object, Object> remap);
    }

    public class UnityEvent : UnityEventBase
    {
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (var call in listeners.ToArray())
                call();
        }

        /// <summary>A listener on an object of a cloned prefab is pointed at that object's clone.</summary>
        internal override UnityEventBase CloneWith(Func<Object, Object> remap)
        {
            // Listeners added with AddListener are carried over to the clone here, while Unity
            // copies only the persistent listeners when it instantiates.
            var copy = (UnityEvent)Activator.CreateInstance(GetType());
            foreach (var call in listeners)
                copy.listeners.Add(call.Target is Object target
                    ? (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), remap(target), call.Method)
                    : call);
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        internal override string Describe() => $"text \"{text}\"";
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1;
        public Color color = Color.white;
        public Sprite sprite;

        internal override string Describe() =>
            $"image{(sprite ? " " + sprite.name : "")} fill {fillAmount:0.##}{(color.a < 1 ? $" alpha {color.a:0.##}" : "")}{(enabled ? "" : " disabled")}";
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Behaviour
    {
        /// <summary>
        /// Setting isOn raises no event and turns off no other toggle, unlike Unity, whose setter
        /// fires onValueChanged.
        /// </summary>
        public bool isOn;
        internal override string Describe() => isOn ? "toggle on" : "toggle off";
    }

    public class ScrollRect : Behaviour
    {
        public RectTransform content;
        public float horizontalNormalizedPosition;
        internal override string Describe() => $"scroll {horizontalNormalizedPosition:0.##}";
    }
}
