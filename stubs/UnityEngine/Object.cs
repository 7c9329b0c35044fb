// Stand-in for the Unity engine's scene objects: Object, GameObject, Component and Transform.
// The scene is a plain list of game objects; there is no renderer or physics.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Removes at once and only game objects; Unity destroys at the end of the frame and also
        /// removes components.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                gameObject.Remove();
            }
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = GameObject.Copy(original, position - original.transform.position);
            copy.name = original.name + "(Clone)";
            copy.transform.rotation = rotation;
            foreach (var behaviour in copy.transform.GetComponentsInChildren<MonoBehaviour>())
            {
                PlayerLoop.Call(behaviour, "Awake");
            }
            return copy;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var gameObject = target as GameObject ?? ((Component)target).gameObject;
            gameObject.keptOnLoad = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool keptOnLoad;
        internal bool destroyed;
        bool activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            scene.Add(this);
        }

        public string tag { get; set; } = "Untagged";
        public Transform transform { get; }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (var required in type.GetCustomAttributes<RequireComponent>(true))
            {
                if (components.All(c => !required.type.IsInstanceOfType(c)))
                {
                    AddComponent(required.type);
                }
            }
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            // Awake runs here even on an inactive object; Unity waits until the object is
            // activated.
            PlayerLoop.Call(component, "Awake");
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInParent<T>()
        {
            return transform.GetComponentInParent<T>();
        }

        public static GameObject Find(string name)
        {
            return scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        /// <summary>Calls the named method, public or not, on each behaviour of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                PlayerLoop.Call(behaviour, methodName, value);
            }
        }

        internal IEnumerable<GameObject> Hierarchy()
        {
            return new[] { this }.Concat(transform.children.SelectMany(child => child.gameObject.Hierarchy()));
        }

        internal void Remove()
        {
            foreach (var gameObject in Hierarchy().ToList())
            {
                gameObject.destroyed = true;
                scene.Remove(gameObject);
            }
            transform.parent = null;
        }

        internal static GameObject Copy(GameObject original, Vector3 offset)
        {
            var copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            copy.transform.position = original.transform.position + offset;
            copy.transform.rotation = original.transform.rotation;
            foreach (var component in original.components)
            {
                // A shallow copy: fields still point at the original's objects, where Unity points
                // references inside the copied hierarchy at the copies.
                var clone = component.Clone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            foreach (var child in original.transform.children)
            {
                Copy(child.gameObject, offset).transform.parent = copy.transform;
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        internal IEnumerable<T> GetComponentsInChildren<T>()
        {
            return gameObject.Hierarchy().SelectMany(g => g.components.OfType<T>());
        }

        public T GetComponentInParent<T>()
        {
            for (var current = transform; current != null; current = current.parent)
            {
                var component = current.gameObject.GetComponent<T>();
                if (component != null)
                {
                    return component;
                }
            }
            return default(T);
        }

        internal virtual Component Clone()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Vector3 forward => rotation * new Vector3(0, 0, 1);

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                parentTransform?.children.Add(this);
            }
        }
    }
}
