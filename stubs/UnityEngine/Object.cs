// Stand-in for the Unity engine's Object and GameObject: only the members the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// == is not overridden here, so a destroyed object still compares unequal to null, unlike
    /// Unity, where it compares equal to null.
    /// </summary>
    public class Object
    {
        public string name { get; set; }

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);

        // Clones the whole hierarchy of the original, keeping each object's activeSelf, and copies
        // what the engine serialises: public fields of value types, strings, arrays and lists
        // (copied) and Object references (remapped into the clone); never delegates or dictionaries.
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(source, map);
            foreach (var pair in map)
                if (pair.Key is Component component)
                    CopyFields(component, (Component) pair.Value, map);
            clone.name = source.name + "(Clone)";
            clone.transform.Attach(parent);
            PlayerLoop.Refresh(clone);
            return (T) map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(source.name);
            clone.active = source.active;
            if (source.transform is RectTransform)
                clone.AddComponent<RectTransform>();
            map[source] = clone;
            map[source.transform] = clone.transform;
            foreach (Component component in source.components.Skip(1))
            {
                var copy = (Component) Activator.CreateInstance(component.GetType());
                copy.gameObject = clone;
                clone.components.Add(copy);
                map[component] = copy;
            }
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, map).transform.Attach(clone.transform);
            return clone;
        }

        static void CopyFields(Component source, Component clone, Dictionary<Object, Object> map)
        {
            // Only public fields are copied, unlike Unity, which also copies private fields marked
            // [SerializeField]. A field holding an instance of a plain serializable class is
            // skipped here, so the clone keeps its own initial value, while Unity copies that
            // instance.
            foreach (FieldInfo field in source.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                object value = field.GetValue(source);
                if (value is Delegate || value is IDictionary)
                    continue;
                if (value is Array array)
                {
                    var copy = (Array) array.Clone();
                    for (int i = 0; i < copy.Length; i++)
                        copy.SetValue(Remap(copy.GetValue(i), map), i);
                    field.SetValue(clone, copy);
                }
                else if (value is IList list)
                {
                    var copy = (IList) Activator.CreateInstance(list.GetType());
                    foreach (object item in list)
                        copy.Add(Remap(item, map));
                    field.SetValue(clone, copy);
                }
                else if (value == null || value is string || value is Object || field.FieldType.IsValueType)
                    field.SetValue(clone, Remap(value, map));
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map) =>
            value is Object o && map.TryGetValue(o, out Object clone) ? clone : value;

        public static void Destroy(Object obj) => Destroy(obj, 0);

        // Destroyed at the end of the first frame that reaches the delay.
        public static void Destroy(Object obj, float seconds) => PlayerLoop.destroys.Add((obj, PlayerLoop.time + seconds));

        public static T FindObjectOfType<T>() => PlayerLoop.ActiveObjects().SelectMany(g => g.components.OfType<T>()).FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
        }

        public Transform transform => (Transform) components[0];
        public bool activeSelf => active;

        // Active itself and under active parents, in the scene (not detached by Destroy).
        public bool activeInHierarchy =>
            active && (transform.parent == null ? PlayerLoop.roots.Contains(transform) : transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            PlayerLoop.Refresh(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // Adding a Transform (a RectTransform) replaces the object's transform, as the engine does.
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            if (component is Transform transform)
            {
                if (components.Count == 0)
                {
                    components.Add(transform);
                    PlayerLoop.roots.Add(transform);
                }
                else
                    this.transform.ReplaceWith(transform);
            }
            else
                components.Add(component);
            PlayerLoop.Refresh(this);
            return component;
        }

        // Active objects only, anywhere in the scene.
        public static GameObject Find(string name) => PlayerLoop.ActiveObjects().FirstOrDefault(g => g.name == name);

        internal IEnumerable<GameObject> Tree(bool activeOnly)
        {
            if (activeOnly && !active)
                yield break;
            yield return this;
            foreach (Transform child in transform.children.ToList())
                foreach (GameObject g in child.gameObject.Tree(activeOnly))
                    yield return g;
        }
    }
}
