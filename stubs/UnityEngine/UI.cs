// Stand-in for Unity's UI (UnityEngine.UI Text, Image, Button), UnityEvent with the persistent calls a
// scene wires (target object, public method name, at most one argument), and EventTrigger for
// press/release controls.
using System;
using System.Collections.Generic;
using System.Reflection;
using StandIn;

namespace UnityEngine.Events
{
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        public object argument;
    }

    [Serializable]
    public class UnityEvent
    {
        public List<PersistentCall> calls = new List<PersistentCall>();

        public void AddPersistentListener(Object target, string methodName, object argument = null)
        {
            calls.Add(new PersistentCall { target = target, methodName = methodName, argument = argument });
        }

        public void Invoke()
        {
            foreach (PersistentCall call in calls.ToArray())
            {
                if (call.target == null)
                    continue;
                int count = call.argument == null ? 0 : 1;
                foreach (MethodInfo m in call.target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (m.Name != call.methodName || ps.Length != count || (count == 1 && !ps[0].ParameterType.IsInstanceOfType(call.argument)))
                        continue;
                    Player.Guard(() => m.Invoke(call.target, count == 0 ? null : new[] { call.argument }));
                    break;
                }
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public enum EventTriggerType { PointerDown, PointerUp }

    public class EventTrigger : Behaviour
    {
        [Serializable]
        public class Entry
        {
            public EventTriggerType eventID;
            public Events.UnityEvent callback = new Events.UnityEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        public void Fire(EventTriggerType type)
        {
            foreach (Entry e in triggers)
            {
                if (e.eventID == type)
                    e.callback.Invoke();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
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
        float fill = 1f;

        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }

        /// <summary>
        /// Leaves the image as it is, while Unity resizes its RectTransform to the sprite's pixel
        /// size.
        /// </summary>
        public void SetNativeSize()
        {
        }
    }

    public class Button : Behaviour
    {
        [Serializable]
        public class ButtonClickedEvent : Events.UnityEvent
        {
        }

        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}
