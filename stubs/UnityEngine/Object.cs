// Part of the Unity engine stand-in: Object (base of every engine object).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] string objName = "";
        [NonSerialized] internal bool destroyed;

        public string name
        {
            get { Component c = this as Component; return c != null ? c.gameObject.objName : objName; }
            set { Component c = this as Component; if (c != null) c.gameObject.objName = value; else objName = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return this == o as Object; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static void Destroy(Object obj)
        {
            if (obj == null) return;
            GameObject go = obj as GameObject;
            Component c = obj as Component;
            // A Transform reaches the last branch and is only flagged destroyed, so it then
            // compares equal to null; Unity refuses to destroy a Transform and logs an error
            // instead.
            if (go != null) go.DestroyTree(true);
            else if (c != null && !(c is Transform)) c.gameObject.DestroyComponent(c);
            else obj.destroyed = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            Object[] all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in GameObject.all.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c)) found.Add(c);
            }
            return found.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Instantiate(original);
            GameObject go = copy as GameObject ?? (copy is Component ? ((Component)copy).gameObject : null);
            if (go != null) { go.transform.position = position; go.transform.rotation = rotation; }
            return copy;
        }

        public static Object Instantiate(Object original)
        {
            GameObject go = original as GameObject;
            Component comp = original as Component;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            // A null original gets here and throws NullReferenceException at original.GetType();
            // Unity throws ArgumentException instead.
            if (go == null && comp == null)
            {
                Object o = (Object)New(original.GetType());
                CopyFields(original, o, map);
                o.name = original.name + "(Clone)";
                return o;
            }
            GameObject src = go ?? comp.gameObject;
            List<Component[]> pairs = new List<Component[]>();
            GameObject root = CloneShell(src, map, pairs);
            root.name = src.name + "(Clone)";
            Transform st = src.transform, rt = root.transform;
            rt.localPosition = st.position;
            rt.localRotation = st.rotation;
            rt.localScale = st.lossyScale;
            foreach (Component[] p in pairs)
            {
                Behaviour b = p[1] as Behaviour;
                if (b != null) b.enabledSelf = ((Behaviour)p[0]).enabledSelf;
                CopyFields(p[0], p[1], map);
            }
            if (root.activeInHierarchy) root.Activate();
            return go != null ? (Object)root : (Object)map[comp];
        }

        static GameObject CloneShell(GameObject src, Dictionary<object, object> map, List<Component[]> pairs)
        {
            GameObject go = new GameObject(src.name);
            go.activeSelf0 = src.activeSelf0;
            go.tag = src.tag;
            go.layer = src.layer;
            go.isStatic = src.isStatic;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(n);
                map[c] = n;
                pairs.Add(new Component[] { c, n });
            }
            foreach (Transform child in src.transform.children)
                CloneShell(child.gameObject, map, pairs).transform.SetParentRaw(go.transform);
            return go;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            bool engine = from.GetType().Assembly == typeof(Object).Assembly;
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object) && t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly && !engine) continue;
                    if (!engine && !((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType))) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
        }

        static bool Serializable(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || t.Assembly == typeof(Object).Assembly && t.IsValueType || (t.Attributes & TypeAttributes.Serializable) != 0 && !t.IsGenericType && !typeof(Delegate).IsAssignableFrom(t);
        }

        static object New(Type t)
        {
            return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            // A null field stays null, and a plain object reached twice stays shared in the copy
            // through map; Unity's serializer gives each field of a custom serializable class its
            // own instance and fills null ones with a new instance.
            if (v == null || v is string || v is Delegate || v.GetType().IsValueType) return v;
            object done;
            if (map.TryGetValue(v, out done)) return done;
            if (v is Object) return v;
            Type t = v.GetType();
            if (t.IsArray)
            {
                Array a = (Array)v, n = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = n;
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
                return n;
            }
            object copy = New(t);
            map[v] = copy;
            if (v is IDictionary)
                foreach (DictionaryEntry e in (IDictionary)v) ((IDictionary)copy)[CopyValue(e.Key, map)] = CopyValue(e.Value, map);
            else if (v is IList)
                foreach (object e in (IList)v) ((IList)copy).Add(CopyValue(e, map));
            else CopyFields(v, copy, map);
            return copy;
        }
    }
}
