// Stand-in for Unity's GameObject and Transform: the scene's tree of objects, their components and
// active state; OnEnable/OnDisable follow SetActive, and deactivation stops the coroutines below it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal string file;
        bool active = true;

        public Transform transform { get; }

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, null)
        {
        }

        internal GameObject(string name, Transform parent, string file = null)
        {
            this.name = name;
            this.file = file;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (parent != null)
            {
                transform.parent = parent;
                parent.children.Add(transform);
            }
            else if (file == null)
            {
                SceneLoop.roots.Add(this);
            }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && file == null && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy)
            {
                Propagate(value);
            }
        }

        void Propagate(bool enable)
        {
            foreach (var b in components.OfType<MonoBehaviour>().Where(b => b.enabled).ToArray())
            {
                if (!enable)
                {
                    SceneLoop.coroutines.RemoveAll(c => c.owner == b);
                }
                b.Call(enable ? "OnEnable" : "OnDisable");
            }
            foreach (var child in transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    child.gameObject.Propagate(enable);
                }
            }
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return components.Find(type.IsInstanceOfType);
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            // Unity calls Awake and then OnEnable on a component added to an active object, but
            // this stub calls only OnEnable.
            if (c is MonoBehaviour b && activeInHierarchy)
            {
                b.Call("OnEnable");
            }
            return c;
        }

        public static GameObject Find(string name)
        {
            // Matches the plain name among active objects. Unity's Find also takes a
            // slash-separated path, which this stub never matches.
            return SceneLoop.Objects().Find(g => g.name == name);
        }

        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (var b in components.OfType<MonoBehaviour>().ToArray())
            {
                received |= b.Call(methodName, value);
            }
            if (!received)
            {
                Console.WriteLine("SendMessage " + methodName + " has no receiver!");
            }
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        public Transform parent { get; internal set; }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }
}
