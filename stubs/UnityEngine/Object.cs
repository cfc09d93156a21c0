// Stands in for Unity's object model (UnityEngine.Object, GameObject, Component, Transform, MonoBehaviour,
// ScriptableObject, Sprite): only the members the game and its example call, behaving as Unity documents them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// No == overload here, so a destroyed object does not compare equal to null, as it does in
    /// Unity.
    /// </summary>
    public class Object
    {
        public string name;

        // copies the whole hierarchy; fields that point inside the original point at the copies
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, copies);
            foreach (Object c in copies.Values)
            {
                for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.GetValue(c) is Object o && copies.TryGetValue(o, out Object mapped))
                            f.SetValue(c, mapped);
                    }
                }
            }
            // Rotation is ignored, and the copy keeps the original's name, where Unity sets both
            // and adds "(Clone)" to the name.
            copy.transform.position = position;
            Engine.Add(copy);
            return copy;
        }

        static GameObject Copy(GameObject original, Dictionary<Object, Object> copies)
        {
            GameObject go = new GameObject(original.name, false);
            go.activeSelf = original.activeSelf;
            copies[original] = go;
            copies[original.transform] = go.transform;
            foreach (Component c in original.components)
            {
                // A shallow copy: lists and other reference fields are shared with the original,
                // where Unity's Instantiate gives the copy its own serialized lists.
                Component copy = (Component)c.MemberwiseClone();
                if (copy is MonoBehaviour mb)
                    mb.coroutines = new List<IEnumerator>();
                go.components.Add(copy);
                copies[c] = copy;
            }
            foreach (Transform child in original.transform.children)
                Copy(child.gameObject, copies).transform.SetParent(go.transform);
            return go;
        }

        // takes the object out of the scene
        public static void Destroy(Object obj)
        {
            // Acts at once, calls no OnDestroy, and accepts only GameObjects. Unity defers
            // destruction to the end of the frame, calls OnDestroy and can destroy components.
            GameObject go = (GameObject)obj;
            if (go.inScene && go.activeInHierarchy)
                Engine.Disable(go);
            Engine.Remove(go);
            go.transform.SetParent(null);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.objects)
            {
                if (go.activeInHierarchy)
                {
                    foreach (Component c in go.components)
                    {
                        if (c is T t)
                            return t;
                    }
                }
            }
            return null;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool inScene;
        internal bool kept;

        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;
        internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            if (inScene)
                Engine.Add(this);
        }

        public void SetActive(bool value)
        {
            if (value == activeSelf)
                return;
            if (!value && inScene && activeInHierarchy)
                Engine.Disable(this);
            activeSelf = value;
            if (value && inScene && activeInHierarchy)
                Engine.Enable(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            if (c is MonoBehaviour mb && inScene && activeInHierarchy)
                Engine.Wake(mb);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t)
                    return t;
            }
            return default;
        }

        public T GetComponentInChildren<T>()
        {
            foreach (GameObject go in Engine.Tree(this))
            {
                if (go.activeInHierarchy && go.GetComponent<T>() is T t)
                    return t;
            }
            return default;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (t.gameObject.GetComponent<T>() is T found)
                    return found;
            }
            return default;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        internal Transform parent;
        internal List<Transform> children = new List<Transform>();

        // a child of an object outside the scene (a prefab) leaves the scene too
        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
            if (p != null && !p.gameObject.inScene)
                Engine.Remove(gameObject);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;
        internal List<IEnumerator> coroutines = new List<IEnumerator>();

        // runs the routine up to its first yield; the frames resume it
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                coroutines.Add(routine);
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => Activator.CreateInstance<T>();
    }

    public class Sprite : Object
    {
    }
}
