// Stands in for the Unity player: the scene's objects, the frame loop, quitting and the registered scenes.
// It is the stand-in's own class; the host program (example/, the tests) drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        // the objects in the scene, in creation order
        public static List<GameObject> objects = new List<GameObject>();
        // the scene builders by build index
        public static Dictionary<int, Action> scenes = new Dictionary<int, Action>();

        // one frame: Start once, then Update, then the coroutines
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (!mb.started && Live(mb))
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (Live(mb))
                    Call(mb, "Update");
            }
            foreach (MonoBehaviour mb in Behaviours())
            {
                foreach (IEnumerator routine in mb.coroutines.ToArray())
                {
                    // Each MoveNext resumes a routine once per frame, whatever it yields, where
                    // Unity would hold it for a yielded WaitForSeconds.
                    if (Live(mb) && mb.coroutines.Contains(routine) && !routine.MoveNext())
                        mb.coroutines.Remove(routine);
                }
            }
        }

        public static void Quit()
        {
            foreach (MonoBehaviour mb in Behaviours())
                Call(mb, "OnApplicationQuit");
        }

        // keeps an object out of the scene, to be instantiated
        public static GameObject Prefab(GameObject go)
        {
            Remove(go);
            return go;
        }

        // destroys every object, or all but those kept by DontDestroyOnLoad
        public static void Clear(bool keep = false)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.inScene && go.transform.parent == null && !(keep && go.kept))
                    Object.Destroy(go);
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            // There is no enabled flag here, so every behaviour on an active object gets Update,
            // unlike Unity, which skips disabled components.
            return objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
        }

        static bool Live(MonoBehaviour mb)
        {
            return mb.gameObject.inScene && mb.gameObject.activeInHierarchy;
        }

        internal static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToArray())
            {
                foreach (GameObject g in Tree(child.gameObject))
                    yield return g;
            }
        }

        internal static void Add(GameObject go)
        {
            foreach (GameObject g in Tree(go))
            {
                g.inScene = true;
                objects.Add(g);
            }
            if (go.activeInHierarchy)
                Enable(go);
        }

        internal static void Remove(GameObject go)
        {
            foreach (GameObject g in Tree(go))
            {
                g.inScene = false;
                objects.Remove(g);
            }
        }

        internal static void Enable(GameObject go)
        {
            foreach (GameObject g in Tree(go))
            {
                if (g.activeInHierarchy)
                {
                    foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray())
                        Wake(mb);
                }
            }
        }

        internal static void Disable(GameObject go)
        {
            foreach (GameObject g in Tree(go))
            {
                if (g.activeInHierarchy)
                {
                    foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray())
                    {
                        mb.coroutines.Clear();
                        Call(mb, "OnDisable");
                    }
                }
            }
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            Call(mb, "OnEnable");
        }

        // calls a message by name, private ones too
        static void Call(MonoBehaviour mb, string message)
        {
            MethodInfo m = mb.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            // Only parameterless methods match. A Start that returns IEnumerator is called, and
            // its routine dropped, where Unity would run it as a coroutine.
            m?.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}
