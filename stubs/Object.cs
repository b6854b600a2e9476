// Stand-in for the Unity engine (not Unity): its objects and components, with only what the
// scripts and a host need.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // As in Unity, a destroyed object, or a component of one, compares equal to null.
        static bool Gone(Object o) => o is null || o.destroyed || (o is Component c && c.gameObject.destroyed);

        public static bool operator ==(Object a, Object b) => Gone(a) ? Gone(b) : ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => base.Equals(other);

        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Copies the object and its components with their field values; a reference to one of the
        /// original's own components, or to the original, points at the copy's.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
            copy.components.Clear();
            foreach (var c in original.components)
                copy.components.Add((Component)c.MemberwiseClone());
            foreach (var c in copy.components)
            {
                if (c is MonoBehaviour mb)
                    mb.awoken = mb.started = false;
                for (var t = c.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = f.GetValue(c);
                        if (ReferenceEquals(value, original))
                            f.SetValue(c, copy);
                        else if (value is Component own && ReferenceEquals(own.gameObject, original))
                            f.SetValue(c, copy.components[original.components.IndexOf(own)]);
                    }
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.SetActive(original.activeSelf);
            return copy;
        }

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void Destroy(GameObject obj) => Engine.toDestroy.Add(obj);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public string tag = "Untagged";
        public int layer;

        /// <summary>
        /// The stand-in's own: a prefab asset stays out of the scene's loop; its copies are in it.
        /// </summary>
        public bool isPrefab;

        public GameObject(string name)
        {
            this.name = name;
            Add(new Transform());
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public Transform transform => (Transform)components[0];

        public GameObject gameObject => this;

        internal bool live => activeSelf && !destroyed && !isPrefab;

        public void SetActive(bool value)
        {
            activeSelf = value;
            foreach (var c in components.ToArray())
                Engine.Awake(c);
        }

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

        Component Add(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            Engine.Awake(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public bool CompareTag(string tag) => this.tag == tag;

        public void SendMessage(string methodName, object value)
        {
            if (live)
                foreach (var mb in components.OfType<MonoBehaviour>().ToArray())
                    Engine.Call(mb, methodName, value);
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.live && o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation;

        /// <summary>
        /// Angles add up without wrapping, so two turns of 180 read 360, where Unity's eulerAngles
        /// would read 0.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) => rotation.eulerAngles += new Vector3(xAngle, yAngle, zAngle);
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => Engine.timers.Add(new Timer(this, methodName, time, -1f));

        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.timers.Add(new Timer(this, methodName, time, repeatRate));

        public void CancelInvoke(string methodName) => Engine.timers.RemoveAll(t => ReferenceEquals(t.owner, this) && t.method == methodName);

        /// <summary>
        /// Runs the routine to its first yield; the frame loop resumes it.
        /// </summary>
        public void StartCoroutine(System.Collections.IEnumerator routine) => Engine.Resume(new Timer(this, routine));
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName;
        public string menuName;
        public int order;
    }
}
