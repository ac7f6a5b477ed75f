// A stand-in for the Unity engine: objects, components and the hierarchy, with only the members
// that src/ and example/ call.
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
        public string name { get; set; }

        /// <summary>
        /// The object and its children leave the scene at the end of the frame.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            Engine.Destroy(obj);
        }

        /// <summary>
        /// Copies the object with its children and components, then puts the copy under parent. As
        /// in the engine, the fields copied are the public and [SerializeField] ones; references
        /// inside the copied tree point at the copy, and an event gets no listeners.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            var copies = new Dictionary<object, object>();
            Engine.Building++;
            var copy = Copy(original, copies);
            copy.name = original.name + "(Clone)";
            foreach (var pair in copies.Where(p => p.Key is Component))
            {
                CopyFields(pair.Key, pair.Value, copies);
            }
            copy.transform.parent = parent;
            Engine.Building--;
            Engine.Awake(copy);
            return copy;
        }

        private static GameObject Copy(GameObject original, Dictionary<object, object> copies)
        {
            var copy = new GameObject(original.name);
            copy.SetActive(original.activeSelf);
            copies[original] = copy;
            foreach (var component in original.Components)
            {
                copies[component] = copy.AddComponent(component.GetType());
            }
            foreach (var child in original.Children)
            {
                Copy(child, copies).transform.parent = copy.transform;
            }
            return copy;
        }

        private static void CopyFields(object source, object copy, Dictionary<object, object> copies)
        {
            for (var type = source.GetType(); type != null; type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsNotSerialized || !field.IsPublic && field.GetCustomAttribute<SerializeField>() == null)
                    {
                        continue;
                    }
                    var value = field.GetValue(source);
                    if (value is UnityEvent)
                    {
                        value = new UnityEvent();
                    }
                    else if (value != null && copies.TryGetValue(value, out var mapped))
                    {
                        value = mapped;
                    }
                    field.SetValue(copy, value);
                }
            }
        }
    }

    public class GameObject : Object
    {
        private bool _activeSelf = true;
        internal readonly List<Component> Components = new List<Component>();
        internal readonly List<GameObject> Children = new List<GameObject>();
        internal GameObject Parent;

        /// <summary>
        /// A new object is a root of the scene being played until it is given a parent.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            AddComponent(typeof(Transform));
            Engine.Roots.Add(this);
        }

        public Transform transform
        {
            get { return (Transform)Components[0]; }
        }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        /// <summary>
        /// True when the object and all its parents are active and its root is in the scene.
        /// </summary>
        public bool activeInHierarchy
        {
            get { return _activeSelf && (Parent == null ? Engine.Roots.Contains(this) : Parent.activeInHierarchy); }
        }

        /// <summary>
        /// Activating runs the Awake that has not run yet below this object; deactivating ends the
        /// coroutines there.
        /// </summary>
        public void SetActive(bool value)
        {
            if (_activeSelf == value)
            {
                return;
            }
            _activeSelf = value;
            if (value)
            {
                Engine.Awake(this);
            }
            else
            {
                Engine.StopCoroutines(this);
            }
        }

        public T GetComponent<T>()
        {
            return Components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            return transform.GetComponentsInChildren<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// A component is made with its public constructor. A RectTransform takes the place of the
        /// Transform.
        /// </summary>
        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            if (component is Transform && Components.Count > 0)
            {
                Components[0] = component;
                return component;
            }
            Components.Add(component);
            Engine.Awake(this);
            return component;
        }

        internal bool IsUnder(GameObject ancestor)
        {
            return this == ancestor || Parent != null && Parent.IsUnder(ancestor);
        }

        /// <summary>
        /// This object, then its children depth first, leaving out inactive objects and what is
        /// under them.
        /// </summary>
        internal IEnumerable<GameObject> Tree()
        {
            if (!_activeSelf)
            {
                yield break;
            }
            yield return this;
            foreach (var child in Children.ToList())
            {
                foreach (var item in child.Tree())
                {
                    yield return item;
                }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        /// <summary>
        /// The object itself first, then its children; only active objects are seen.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            return gameObject.Tree().SelectMany(o => o.Components.OfType<T>()).ToArray();
        }
    }

    public class Transform : Component
    {
        public Quaternion rotation;

        public Transform parent
        {
            get { return gameObject.Parent?.transform; }
            set
            {
                if (gameObject.Parent != null)
                {
                    gameObject.Parent.Children.Remove(gameObject);
                }
                else
                {
                    Engine.Roots.Remove(gameObject);
                }
                gameObject.Parent = value?.gameObject;
                (value == null ? Engine.Roots : value.gameObject.Children).Add(gameObject);
            }
        }

        public int childCount
        {
            get { return gameObject.Children.Count; }
        }

        public Transform GetChild(int index)
        {
            return gameObject.Children[index].transform;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    /// <summary>
    /// Awake, Start and Update are found by name, as the engine does; Engine calls them.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool Awoken;
        internal bool Started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.Invoke(this, methodName, time);
        }
    }
}
