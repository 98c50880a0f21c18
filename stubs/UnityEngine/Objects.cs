// A stand-in for the Unity engine: scene objects, components and behaviours, written from what the
// game's scripts call so that they build and run here without Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Puts a deep copy of the original into the scene at the given place; references inside
        /// the copy that pointed into the original's tree point at the copy's parts.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = Clone(original, null, map);
            Object Map(Object o) => o != null && map.TryGetValue(o, out Object m) ? m : o;
            foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    if (t == typeof(MonoBehaviour)) continue;
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object v = f.GetValue(pair.Key);
                        if (v is Object[] list)
                        {
                            Array array = Array.CreateInstance(list.GetType().GetElementType(), list.Length);
                            for (int i = 0; i < list.Length; i++) array.SetValue(Map(list[i]), i);
                            f.SetValue(pair.Value, array);
                        }
                        else if (v is Object o) f.SetValue(pair.Value, Map(o));
                        else if (v == null || v is string || v.GetType().IsValueType) f.SetValue(pair.Value, v);
                    }
                }
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (MonoBehaviour b in copy.Behaviours()) b.Refresh();
            return copy;
        }

        static GameObject Clone(GameObject from, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject to = new GameObject(from.name) { tag = from.tag, activeSelf = from.activeSelf };
            if (parent != null) to.transform.parent = parent;
            to.transform.position = from.transform.position;
            to.transform.rotation = from.transform.rotation;
            map[from] = to;
            map[from.transform] = to.transform;
            foreach (Component c in from.components.Skip(1))
            {
                Component d = (Component)Activator.CreateInstance(c.GetType());
                d.gameObject = to;
                to.components.Add(d);
                map[c] = d;
            }
            foreach (Transform child in from.transform.children) Clone(child.gameObject, to.transform, map);
            return to;
        }

        /// <summary>Removes an object and its children from the scene, with their pending calls.</summary>
        public static void Destroy(Object obj)
        {
            // In this stub only a GameObject can be destroyed, and at once; Unity also accepts
            // components and destroys at the end of the frame.
            GameObject go = (GameObject)obj;
            foreach (GameObject g in go.Tree(true)) g.destroyed = true;
            Engine.roots.Remove(go);
            go.transform.parent?.children.Remove(go.transform);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get => on;
            set { on = value; (this as MonoBehaviour)?.Refresh(); }
        }
    }

    /// <summary>A script: its Start, Update, LateUpdate, OnEnable and OnTriggerEnter are found by name.</summary>
    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// No Awake message is ever sent in this stub, unlike Unity, which calls Awake before
        /// OnEnable.
        /// </summary>
        internal bool started, awake;
        internal bool live => enabled && gameObject.activeInHierarchy && !gameObject.destroyed;

        /// <summary>Sends OnEnable when the behaviour has just become enabled and active in the scene.</summary>
        internal void Refresh()
        {
            bool was = awake;
            awake = live && gameObject.inScene && !Engine.loading;
            if (awake && !was) Engine.Send(this, "OnEnable");
        }

        public void Invoke(string methodName, float time) => Engine.Schedule(this, time, () => Engine.Send(this, methodName));
        public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);
        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Send(this, methodName));
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool activeSelf = true, destroyed;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.roots.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool inScene => !destroyed && Engine.roots.Contains(transform.root.gameObject);

        /// <summary>This object and its children, the inactive ones too when all is set.</summary>
        internal List<GameObject> Tree(bool all)
        {
            List<GameObject> list = new List<GameObject>();
            if (all || activeSelf)
            {
                list.Add(this);
                foreach (Transform child in transform.children) list.AddRange(child.gameObject.Tree(all));
            }
            return list;
        }

        internal List<MonoBehaviour> Behaviours() => Tree(true).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => Tree(false).SelectMany(g => g.components.OfType<T>()).ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            (component as MonoBehaviour)?.Refresh();
            return component;
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            foreach (MonoBehaviour b in Behaviours()) b.Refresh();
        }

        public void SendMessageUpwards(string methodName, object value)
        {
            for (Transform t = transform; t != null; t = t.parent)
                foreach (MonoBehaviour b in t.gameObject.components.OfType<MonoBehaviour>().ToList()) Engine.Send(b, methodName, value);
        }

        public static GameObject Find(string name) => Engine.Objects().FirstOrDefault(g => g.name == name);
        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Engine.Objects().FirstOrDefault(g => g.tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Objects().Where(g => g.tag == tag).ToArray();
    }

    /// <summary>Place and facing; children keep their offset when the parent moves.</summary>
    public class Transform : Component
    {
        Vector3 place;
        Transform up;
        internal readonly List<Transform> children = new List<Transform>();
        /// <summary>
        /// Setting rotation here turns no children, while Unity rotates them about the parent.
        /// </summary>
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            get => place;
            set
            {
                Vector3 shift = value - place;
                place = value;
                foreach (Transform child in children) child.position += shift;
            }
        }

        public Transform parent
        {
            get => up;
            set
            {
                // Setting parent to null throws in this stub, while Unity detaches the object to
                // the scene root.
                Engine.roots.Remove(gameObject);
                up?.children.Remove(this);
                up = value;
                up.children.Add(this);
            }
        }

        internal Transform root => up == null ? this : up.root;

        public Vector3 forward => new Vector3(2 * (rotation.x * rotation.z + rotation.w * rotation.y),
            2 * (rotation.y * rotation.z - rotation.w * rotation.x), 1 - 2 * (rotation.x * rotation.x + rotation.y * rotation.y));

        public Transform GetChild(int index) => children[index];
    }
}
