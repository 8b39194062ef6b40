// Stand-in for UnityEngine.UI (Text, Image, Button, GridLayoutGroup), UnityEngine.Events
// (UnityAction, UnityEvent) and UnityEngine.EventSystems (the drag-end handler and its data).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
        public int fontSize = 14;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public Material material;
        public float fillAmount = 1;
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class GridLayoutGroup : Behaviour
    {
        public Vector2 cellSize, spacing;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        // Calls bound as a scene binds them: a target object and a method name (with an optional
        // constant argument); Instantiate points them at the copied target.
        List<KeyValuePair<Object, string>> _persistent = new List<KeyValuePair<Object, string>>();
        List<object> _arguments = new List<object>();
        List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { _listeners.Add(call); }
        public void RemoveAllListeners() { _listeners.Clear(); }

        public void AddPersistentListener(Object target, string methodName, object argument = null)
        {
            _persistent.Add(new KeyValuePair<Object, string>(target, methodName));
            _arguments.Add(argument);
        }

        public void Invoke()
        {
            for (int i = 0; i < _persistent.Count; i++)
            {
                object[] args = _arguments[i] == null ? new object[0] : new[] { _arguments[i] };
                Type[] types = Array.ConvertAll(args, a => a.GetType());
                // Only public methods taking exactly the argument's runtime type, or nothing, are
                // found here; Unity's lookup also accepts non-public methods.
                MethodInfo m = _persistent[i].Key.GetType().GetMethod(_persistent[i].Value, types);
                try
                {
                    m.Invoke(_persistent[i].Key, args);
                }
                catch (TargetInvocationException e)
                {
                    Engine.LogException(e.InnerException, _persistent[i].Value);
                }
            }
            foreach (UnityAction call in _listeners.ToArray()) call();
        }

        internal UnityEvent Copy(Dictionary<Object, Object> map)
        {
            UnityEvent copy = (UnityEvent)Activator.CreateInstance(GetType());
            foreach (KeyValuePair<Object, string> p in _persistent)
            {
                Object target;
                copy._persistent.Add(new KeyValuePair<Object, string>(map.TryGetValue(p.Key, out target) ? target : p.Key, p.Value));
            }
            copy._arguments.AddRange(_arguments);
            return copy;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 pressPosition, position;
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}
