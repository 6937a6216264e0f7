// Stand-in for the Unity engine (UnityEngine): its object model. Unity can't run here; this plain
// stand-in, written from what the game's scripts call, lets them run on EngineHost's frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of every engine object and asset.
    /// </summary>
    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// Copies the object with its children and components: new component instances, then every
        /// serialized field, lists and arrays as new copies, references into the original's own
        /// hierarchy pointing into the copy. While the scene runs the copy joins it and wakes.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            var map = new Dictionary<object, object>();
            GameObject copy = original.Clone(null, map);
            copy.name = original.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in map)
            {
                if (pair.Key is Component component && !(component is Transform))
                {
                    CopyFields(component, (Component)pair.Value, map);
                }
            }
            foreach (GameObject gameObject in copy.Subtree())
            {
                EngineHost.Enable(gameObject);
            }
            return copy;
        }

        private static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            for (Type type = from.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && !field.IsNotSerialized && !field.IsInitOnly)
                    {
                        field.SetValue(to, CopyValue(field.GetValue(from), map));
                    }
                }
            }
        }

        private static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value is Object && map.TryGetValue(value, out object mapped))
            {
                return mapped;
            }
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(CopyValue(item, map));
                }
                return copy;
            }
            return value;
        }
    }

    /// <summary>
    /// An object of the scene: a transform, components and an active flag. One made while the game
    /// runs joins the scene; one made before a scene loads is outside it (a prefab) until loaded.
    /// </summary>
    public class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        internal bool _inScene;

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)AddComponent(typeof(Transform), false);
            if (EngineHost._playing)
            {
                EngineHost.Join(this);
            }
        }

        public string tag { get; set; } = "Untagged";
        public Transform transform { get; private set; }
        public bool activeSelf { get { return _activeSelf; } }
        public bool activeInHierarchy
        {
            get { return _inScene && _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Sends OnEnable (Awake first if it never woke) or OnDisable to every object under this one
        /// whose state in the hierarchy changes.
        /// </summary>
        public void SetActive(bool value)
        {
            if (_activeSelf == value)
            {
                return;
            }
            List<GameObject> subtree = Subtree().ToList();
            List<bool> before = subtree.Select(g => g.activeInHierarchy).ToList();
            _activeSelf = value;
            for (int i = 0; i < subtree.Count; i++)
            {
                if (subtree[i].activeInHierarchy != before[i])
                {
                    if (value)
                    {
                        EngineHost.Enable(subtree[i]);
                    }
                    else
                    {
                        EngineHost.Disable(subtree[i]);
                    }
                }
            }
        }

        public T GetComponent<T>()
        {
            return _components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T), activeInHierarchy);
        }

        internal Component AddComponent(Type type, bool wake)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            _components.Add(component);
            if (wake)
            {
                EngineHost.Wake(component);
            }
            return component;
        }

        /// <summary>
        /// Calls the method of that name on every component, with the value, or with no argument
        /// where the method takes none.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            if (activeInHierarchy)
            {
                foreach (Component component in _components.ToList())
                {
                    EngineHost.Send(component, methodName, value);
                }
            }
        }

        internal IEnumerable<GameObject> Subtree()
        {
            yield return this;
            foreach (Transform child in transform._children.ToList())
            {
                foreach (GameObject gameObject in child.gameObject.Subtree())
                {
                    yield return gameObject;
                }
            }
        }

        internal GameObject Clone(Transform parent, Dictionary<object, object> map)
        {
            var copy = new GameObject(name) { tag = tag, _activeSelf = _activeSelf };
            map[this] = copy;
            map[transform] = copy.transform;
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            foreach (Component component in _components.Where(c => !(c is Transform)))
            {
                map[component] = copy.AddComponent(component.GetType(), false);
            }
            foreach (Transform child in transform._children)
            {
                child.gameObject.Clone(copy.transform, map);
            }
            return copy;
        }
    }

    /// <summary>
    /// A part of a GameObject.
    /// </summary>
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }

        public bool CompareTag(string tag)
        {
            return gameObject.tag == tag;
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>
        /// This object's component first, then its children's, depth first.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            return gameObject.Subtree().SelectMany(g => g._components.OfType<T>()).FirstOrDefault();
        }

        /// <summary>
        /// What this component shows on the screen, or null.
        /// </summary>
        internal virtual string Show()
        {
            return null;
        }
    }

    /// <summary>
    /// Position, rotation and scale, and the parent and children. A child's position is its
    /// parent's plus its localPosition.
    /// </summary>
    public class Transform : Component
    {
        internal readonly List<Transform> _children = new List<Transform>();
        private Transform _parent;

        public Vector3 localPosition;
        public Quaternion localRotation;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Transform parent
        {
            get { return _parent; }
            set
            {
                _parent?._children.Remove(this);
                _parent = value;
                value?._children.Add(this);
            }
        }

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }

        public Transform GetChild(int index)
        {
            return _children[index];
        }
    }

    public class Behaviour : Component
    {
    }

    /// <summary>
    /// Base of the game's scripts: EngineHost calls their messages by name.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken;
        internal bool _started;

        public void StartCoroutine(IEnumerator routine)
        {
            EngineHost.StartRoutine(this, routine);
        }

        public void StopAllCoroutines()
        {
            EngineHost.StopRoutines(this);
        }
    }

    /// <summary>
    /// A data asset.
    /// </summary>
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            return new T();
        }
    }
}
