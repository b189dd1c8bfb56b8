// Stand-in for Unity's UnityEngine.Object, Component, Behaviour and MonoBehaviour: a destroyed object
// compares equal to null; lifecycle methods and SendMessage reach public and private methods by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            return ReferenceEquals(Live(a), Live(b));
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return Live(o) != null;
        }

        static Object Live(Object o)
        {
            return o is null || o.destroyed ? null : o;
        }

        public override bool Equals(object o)
        {
            return ReferenceEquals(this, o);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        // Takes effect at the end of the frame, as in Unity.
        public static void Destroy(Object o)
        {
            SceneLoop.destroyQueue.Add(o);
        }

        public static Object FindObjectOfType(Type type)
        {
            return SceneLoop.Objects().Find(g => g.GetComponent(type) != null)?.GetComponent(type);
        }

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            // Only an object loaded from a panel file can be cloned here, rebuilt from that file.
            // Unity copies any object, a scene object included, with its current field values.
            return PanelFile.Build(original, parent);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual void OnDestroyed()
        {
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled != value)
                {
                    isEnabled = value;
                    if (gameObject.activeInHierarchy)
                    {
                        (this as MonoBehaviour)?.Call(value ? "OnEnable" : "OnDisable");
                    }
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // This stub starts a coroutine even on an inactive object, where Unity refuses with an
            // error.
            var c = new Coroutine { owner = this, routine = routine };
            SceneLoop.coroutines.Add(c);
            SceneLoop.Step(c);
            return c;
        }

        // Stops only that enumerator, as Unity does.
        public void StopCoroutine(IEnumerator routine)
        {
            SceneLoop.coroutines.RemoveAll(c => c.routine == routine);
        }

        // Calls a method of this behaviour by name, with the argument if it takes one; false if there is none.
        internal bool Call(string method, object arg = null)
        {
            var key = (GetType(), method);
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    m = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly), x => x.Name == method && x.GetParameters().Length < 2);
                }
                methods[key] = m;
            }
            if (m == null)
            {
                return false;
            }
            try
            {
                m.Invoke(this, m.GetParameters().Length == 1 ? new[] { arg } : null);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
            return true;
        }

        internal override void OnDestroyed()
        {
            if (enabled && gameObject.activeInHierarchy)
            {
                Call("OnDisable");
            }
            Call("OnDestroy");
            SceneLoop.coroutines.RemoveAll(c => c.owner == this);
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float wakeTime;
        internal int frame;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
