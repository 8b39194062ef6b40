// Stand-in for UnityEngine.GameObject: components, activity, tags, finds and SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene;
        bool _activeSelf = true;

        public string tag = "Untagged";
        public int layer;

        public Transform transform { get; private set; }

        public GameObject(string name, params Type[] components) : this(name, components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform), true)
        {
            foreach (Type t in components) if (t != typeof(RectTransform)) AddComponent(t);
        }

        internal GameObject(string name, Type transformType, bool enterScene)
        {
            this.name = name;
            transform = (Transform)Activator.CreateInstance(transformType);
            transform.gameObject = this;
            this.components.Add(transform);
            if (enterScene) Engine.AddToScene(this);
        }

        public bool activeSelf { get { return _activeSelf; } }

        public bool activeInHierarchy
        {
            get { return inScene && !destroyed && _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            _activeSelf = value;
            Engine.Refresh(this);
        }

        internal void SetActiveSilently(bool value) { _activeSelf = value; }

        public Component AddComponent(Type type)
        {
            Component c = AddComponentSilently(type);
            Engine.Refresh(this);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        internal Component AddComponentSilently(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c)); }
        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

        // Inactive objects are left out, as in Unity.
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(this, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> found)
        {
            if (!go._activeSelf) return;
            found.AddRange(go.components.OfType<T>());
            foreach (Transform child in go.transform.children) Collect(child.gameObject, found);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        // Calls the method on every MonoBehaviour of the object that has it.
        public void SendMessage(string methodName)
        {
            if (!activeInHierarchy) return;
            // A name that no behaviour has is silently skipped, where Unity's SendMessage logs an
            // error by default.
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToArray()) Engine.Call(mb, methodName);
        }

        // Active scene objects only; "a/b" finds b whose parent is named a.
        public static GameObject Find(string name)
        {
            // Leading slashes are trimmed, so "/a" finds any object named a, where Unity finds
            // only a root object named a.
            string[] path = name.Trim('/').Split('/');
            foreach (GameObject go in Engine.scene)
            {
                if (!go.activeInHierarchy || go.name != path[path.Length - 1]) continue;
                Transform t = go.transform;
                bool match = true;
                for (int i = path.Length - 2; i >= 0 && match; i--)
                {
                    t = t.parent;
                    match = t != null && t.gameObject.name == path[i];
                }
                if (match) return go;
            }
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // An unknown tag just gives an empty array, where Unity throws for a tag that is not
            // defined.
            return Engine.scene.Where(go => go.activeInHierarchy && go.tag == tag).ToArray();
        }
    }
}
