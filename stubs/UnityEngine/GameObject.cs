// Part of the Unity engine stand-in: GameObject.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool activeSelf0 = true;
        public string tag = "Untagged";
        public int layer;
        public bool isStatic;

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            Attach(new Transform());
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return activeSelf0; } }

        public bool activeInHierarchy
        {
            get { return activeSelf0 && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Matches the whole name only; Unity's Find also takes a slash-separated path down the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in all)
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        /// <summary>
        /// Any tag string just yields null when nothing matches; Unity throws for a tag that is not
        /// defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in all)
                if (go.tag == tag && go.activeInHierarchy) return go;
            return null;
        }

        public void SetActive(bool value)
        {
            if (activeSelf0 == value) return;
            bool was = activeInHierarchy;
            activeSelf0 = value;
            if (was == activeInHierarchy) return;
            if (value) Activate(); else Deactivate();
        }

        internal void Activate()
        {
            foreach (Component c in components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b != null && !b.destroyed && activeInHierarchy) b.Activate();
            }
            foreach (Transform t in transform.children.ToArray())
                if (t.gameObject.activeSelf0 && activeInHierarchy) t.gameObject.Activate();
        }

        internal void Deactivate()
        {
            foreach (Component c in components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b == null) continue;
                b.SetLive(false);
                if (b is MonoBehaviour) MonoBehaviour.StopAll((MonoBehaviour)b);
            }
            foreach (Transform t in transform.children.ToArray())
                if (t.gameObject.activeSelf0) t.gameObject.Deactivate();
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (c is Behaviour && activeInHierarchy) ((Behaviour)c).Activate();
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T) return (T)(object)c;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in components)
                if (c.GetType().Name == type) return c;
            return null;
        }

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default(T);
            T found = GetComponent<T>();
            foreach (Transform t in transform.children)
                if (found == null) found = t.gameObject.GetComponentInChildren<T>();
            return found;
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            if (activeInHierarchy)
                foreach (Component c in components.ToArray())
                    if (c is MonoBehaviour && !c.destroyed && c.HasMethod(methodName)) { received = true; c.Call(methodName, value); }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        internal void DestroyComponent(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b != null)
            {
                b.SetLive(false);
                if (b.awoken) b.Call("OnDestroy");
            }
            c.destroyed = true;
            components.Remove(c);
        }

        internal void DestroyTree(bool detach)
        {
            if (destroyed) return;
            if (activeInHierarchy) Deactivate();
            foreach (Transform t in transform.children.ToArray()) t.gameObject.DestroyTree(false);
            foreach (Component c in components.ToArray()) if (!(c is Transform)) DestroyComponent(c);
            if (detach) transform.SetParentRaw(null);
            transform.destroyed = true;
            destroyed = true;
            all.Remove(this);
        }
    }
}
