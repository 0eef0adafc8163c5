// Stand-in for Unity's object model: Object (with Instantiate), GameObject, Component, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Neither == nor the bool conversion here looks past the reference; in Unity a destroyed
    /// object also equals null and converts to false.
    /// </summary>
    public class Object
    {
        string objectName = "";

        public virtual string name { get => objectName; set => objectName = value; }

        // if (obj): the object exists.
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null);

        internal Object ShallowCopy() => (Object)MemberwiseClone();

        // Deep copy of the object and its children, appended as parent's last child.
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(original, map);
            copy.name = original.name + "(Clone)";
            foreach (Object made in new List<Object>(map.Values))
                if (made is Component c && !(made is Transform))
                    Remap(c, map);
            copy.transform.Attach(parent);
            Engine.ActiveMayHaveChanged(copy, false);
            return copy;
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, false) { tag = source.tag, layer = source.layer };
            copy.activeSelfValue = source.activeSelf;
            copy.transform.CopyPlacementFrom(source.transform);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                // The memberwise copy keeps every field, unserialized ones too, whereas Unity's
                // Instantiate copies only serialized fields.
                var cc = (Component)c.ShallowCopy();
                cc.owner = copy;
                cc.AfterCopy();
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, map).transform.Attach(copy.transform);
            return copy;
        }

        // Fields (incl. inherited and private) and list/array items that point into the copied hierarchy
        // are pointed at the copy; lists and arrays are copied, as Unity's serialization gives each copy its own.
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                // Other references, such as a plain serializable class, stay shared with the
                // original here; Unity's serialization would give the copy its own.
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(c);
                    if (value is Object o)
                    {
                        if (map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
                    }
                    else if (value is Array array)
                    {
                        var copy = (Array)array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object item && map.TryGetValue(item, out Object m)) copy.SetValue(m, i);
                        f.SetValue(c, copy);
                    }
                    else if (value is IList list && value.GetType().IsGenericType
                             && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
                    {
                        var copy = (IList)Activator.CreateInstance(value.GetType(), list);
                        for (int i = 0; i < copy.Count; i++)
                            if (copy[i] is Object item && map.TryGetValue(item, out Object m)) copy[i] = m;
                        f.SetValue(c, copy);
                    }
                }
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool addToScene)
        {
            this.name = name;
            // Every object here gets a RectTransform, so GetComponent<RectTransform>() finds one
            // on any object; Unity gives a new GameObject a plain Transform.
            transform = new RectTransform { owner = this };
            components.Add(transform);
            if (addToScene) Engine.roots.Add(this);
        }

        public Transform transform { get; }
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public GameObject gameObject => this;

        public bool activeSelf => activeSelfValue;
        public bool activeInHierarchy => activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == activeSelfValue) return;
            bool was = activeInHierarchy;
            activeSelfValue = value;
            Engine.ActiveMayHaveChanged(this, was);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found) return found;
            return default;
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (Component c in components)
                if (c is T t) found.Add(t);
            return found.ToArray();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            var c = (Component)Activator.CreateInstance(componentType);
            c.owner = this;
            components.Add(c);
            if (c is TextMesh) AddComponent<MeshRenderer>();
            return c;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public override string name { get => owner.name; set => owner.name = value; }

        public T GetComponent<T>() => owner.GetComponent<T>();

        // After Instantiate's memberwise copy: a component's own engine state that must not be shared.
        internal virtual void AfterCopy() { }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain flag here: setting it calls no OnEnable or OnDisable, unlike Unity.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal List<Coroutine> coroutines = new List<Coroutine>();

        internal override void AfterCopy()
        {
            awoken = false;
            started = false;
            coroutines = new List<Coroutine>();
        }

        public Coroutine StartCoroutine(IEnumerator routine) => Coroutine.Begin(this, routine, null);

        // A method of this script (any visibility) returning IEnumerator, found by name.
        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName, 0);
            return Coroutine.Begin(this, (IEnumerator)m.Invoke(this, null), methodName);
        }

        // Stops the coroutines of this script that were started by that name.
        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (c.name == methodName) c.Finish();
        }
    }
}
