// Stand-in for the Unity engine's player loop and time: what the engine does between frames, and
// Frame and Clear, the stand-in's own, for the host that runs it.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        internal static float time;

        // One frame: Start on every active behaviour not yet started, then Update on every active
        // one, then the destroys that are due.
        public static void Frame(float seconds)
        {
            Time.realtimeSinceStartup += seconds;
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            foreach (Behaviour behaviour in ActiveBehaviours())
                if (!behaviour.started && Alive(behaviour))
                {
                    behaviour.started = true;
                    behaviour.Send("Start");
                }
            foreach (Behaviour behaviour in ActiveBehaviours())
                if (behaviour.started && Alive(behaviour))
                    behaviour.Send("Update");
            foreach (var due in destroys.Where(d => d.at <= time).ToList())
            {
                destroys.Remove(due);
                if (due.obj is GameObject gameObject)
                {
                    gameObject.transform.Attach(null);
                    roots.Remove(gameObject.transform);
                }
                else if (due.obj is Component component)
                    component.gameObject.components.Remove(component);
            }
        }

        // Empties the scene and resets time, for a new game.
        public static void Clear()
        {
            roots.Clear();
            destroys.Clear();
            time = Time.realtimeSinceStartup = Time.deltaTime = 0;
            Time.timeScale = 1;
        }

        static bool Alive(Behaviour behaviour) =>
            behaviour.gameObject.activeInHierarchy && behaviour.gameObject.components.Contains(behaviour);

        internal static List<GameObject> ActiveObjects() => roots.ToList().SelectMany(root => root.gameObject.Tree(true)).ToList();

        static List<Behaviour> ActiveBehaviours() => ActiveObjects().SelectMany(g => g.components.OfType<Behaviour>()).ToList();

        // Awake (once) and OnEnable for each behaviour of the tree that has become active in the
        // hierarchy.
        internal static void Refresh(GameObject root)
        {
            foreach (GameObject gameObject in root.Tree(false).ToList())
                foreach (Behaviour behaviour in gameObject.components.OfType<Behaviour>().ToList())
                {
                    bool active = gameObject.activeInHierarchy;
                    if (active && !behaviour.enabledInScene)
                    {
                        behaviour.enabledInScene = true;
                        if (!behaviour.awoken)
                        {
                            behaviour.awoken = true;
                            behaviour.Send("Awake");
                        }
                        behaviour.Send("OnEnable");
                    }
                    behaviour.enabledInScene = active;
                }
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float realtimeSinceStartup;
        public static float timeScale = 1;
    }
}
