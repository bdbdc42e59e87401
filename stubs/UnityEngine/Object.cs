// A stand-in for the Unity engine: objects, components and the transform hierarchy, only as far as the
// scripts in src/ and the example's host use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || !a && !b;
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Copies the object with its children and components; references inside the tree point at the copies.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            var map = new Dictionary<object, object>();
            GameObject copy = Copy(original, null, map);
            copy.name += "(Clone)";
            foreach (KeyValuePair<object, object> pair in map)
            {
                if (pair.Key is Component c && !(c is Transform))
                {
                    for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    {
                        foreach (FieldInfo f in t.GetFields(Fields | BindingFlags.DeclaredOnly))
                        {
                            // Copies every instance field, private and non-serialized ones
                            // included, whereas Unity's Instantiate copies only serialized fields.
                            f.SetValue(pair.Value, Map(f.GetValue(c), map));
                        }
                    }
                }
            }
            foreach (GameObject g in copy.Tree().ToList())
            {
                Host.Wake(g);
            }
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<object, object> map)
        {
            var copy = new GameObject(original.name, original.transform.GetType()) { activeSelf = original.activeSelf };
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.SetParent(parent, false);
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                map[c] = copy.Attach(c.GetType());
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        static object Map(object value, Dictionary<object, object> map)
        {
            if (value is UnityEvent e)
            {
                var copy = new UnityEvent();
                copy.listeners.AddRange(e.listeners);
                return copy;
            }
            if (value is IList list)
            {
                IList copy = value is Array a ? (IList)a.Clone() : (IList)Activator.CreateInstance(value.GetType(), value);
                for (int i = 0; i < copy.Count; i++)
                {
                    copy[i] = Map(copy[i], map);
                }
                return copy;
            }
            return value != null && map.TryGetValue(value, out object mapped) ? mapped : value;
        }

        public static void Destroy(Object obj)
        {
            // Destruction is immediate here, while Unity defers it to the end of the frame. Only a
            // GameObject is accepted here, whereas Unity can also destroy a single component.
            var root = (GameObject)obj;
            foreach (GameObject g in root.Tree().ToList())
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
                Host.objects.Remove(g);
            }
            root.transform.SetParent(null, false);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }

        /// <summary>
        /// Gives null public and [SerializeField] strings, arrays and lists an empty value, as the serializer does.
        /// </summary>
        internal static object Fill(object o)
        {
            foreach (FieldInfo f in o.GetType().GetFields(Fields))
            {
                Type type = f.FieldType;
                if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && f.GetValue(o) == null)
                {
                    f.SetValue(o, type == typeof(string) ? string.Empty
                        : type.IsArray ? Array.CreateInstance(type.GetElementType(), 0)
                        : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? Activator.CreateInstance(type) : null);
                }
            }
            return o;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            return (T)Fill(new T());
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new();
        internal bool kept;
        public Transform transform;
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Joins the loaded scene; a RectTransform among the components takes the Transform's place.
        /// </summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Host.objects.Add(this);
            transform = (Transform)Attach(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            foreach (Type t in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
            {
                Attach(t);
            }
            Host.Wake(this);
        }

        internal Component Attach(Type type)
        {
            var c = (Component)Fill(Activator.CreateInstance(type));
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        internal IEnumerable<GameObject> Tree()
        {
            return new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));
        }

        public T AddComponent<T>() where T : Component
        {
            var c = (T)Attach(typeof(T));
            Host.Wake(this);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>()
        {
            return Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        public void SetActive(bool value)
        {
            // No OnEnable or OnDisable is sent, unlike in Unity.
            activeSelf = value;
            foreach (GameObject g in Tree().ToList())
            {
                Host.Wake(g);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool awoken;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        internal void Send(string message, params object[] args)
        {
            // Reaches any component type that has a method of that name, whereas Unity sends these
            // messages only to MonoBehaviours.
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Transform : Component
    {
        internal Transform parent;
        internal List<Transform> children = new();
        public Vector3 localPosition;
        public int childCount => children.Count;

        public Vector3 position
        {
            // Parent rotation and scale are ignored here, whereas Unity applies both.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 world = position;
            this.parent?.children.Remove(this);
            this.parent = parent;
            parent?.children.Add(this);
            if (worldPositionStays)
            {
                position = world;
            }
        }

        public void Translate(Vector3 translation)
        {
            position += translation;
        }
    }

    public class RectTransform : Transform
    {
    }
}
