// Stand-in for the Unity engine's components and transforms: only the members the game's scripts call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        // Active objects only, this one first.
        public T[] GetComponentsInChildren<T>() =>
            gameObject.activeInHierarchy ? gameObject.Tree(true).SelectMany(g => g.components.OfType<T>()).ToArray() : new T[0];
    }

    public class Behaviour : Component
    {
        internal bool awoken, enabledInScene, started;

        // Calls the script's own message method (Awake, OnEnable, Start, Update), if it has one.
        internal void Send(string message)
        {
            MethodInfo method = GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, Type.EmptyTypes);
            if (method != null)
                ((Action) method.CreateDelegate(typeof(Action), this))();
        }
    }

    public class MonoBehaviour : Behaviour { }

    public class Transform : Component
    {
        public Vector3 localPosition, localScale = Vector3.one, localEulerAngles;
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Transform parent { get => parentTransform; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        // The parent's position plus localPosition.
        public Vector3 position
        {
            // World position here is the parent's position plus localPosition, ignoring parents'
            // rotation and scale, unlike Unity, which applies them.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        // Children by name, inactive ones too; "a/b" goes down a level.
        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string name in path.Split('/'))
                found = found?.children.FirstOrDefault(c => c.gameObject.name == name);
            return found;
        }

        // Keeps the world position.
        public void SetParent(Transform parent)
        {
            Vector3 world = position;
            Attach(parent);
            position = world;
            PlayerLoop.Refresh(gameObject);
        }

        List<Transform> Siblings() => parent == null ? PlayerLoop.roots : parent.children;

        internal void Attach(Transform parent)
        {
            Siblings().Remove(this);
            parentTransform = parent;
            Siblings().Add(this);
        }

        internal void ReplaceWith(Transform replacement)
        {
            Siblings()[GetSiblingIndex()] = replacement;
            replacement.parentTransform = parent;
            replacement.children = children;
            children.ForEach(child => child.parentTransform = replacement);
            gameObject.components[0] = replacement;
        }

        public int GetSiblingIndex() => Siblings().IndexOf(this);

        public void SetSiblingIndex(int index)
        {
            List<Transform> siblings = Siblings();
            siblings.Remove(this);
            siblings.Insert(Math.Clamp(index, 0, siblings.Count), this);
        }

        /// <summary>
        /// Euler angles are added component by component, unlike Unity, which composes the
        /// rotations; the two agree for turns about one axis.
        /// </summary>
        public void Rotate(Vector3 eulers) => localEulerAngles += eulers;
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        // With the anchors at the parent's centre, the x and y of localPosition.
        public Vector2 anchoredPosition
        {
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }
}
