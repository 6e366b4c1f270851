// Stand-in for the Unity engine: objects, components and behaviours, only as the game calls them.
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
        internal bool destroyed;

        public static void Destroy(Object obj)
        {
            if (obj != null) Host.destroyQueue.Add(obj);
        }

        public static Object Instantiate(Object original)
        {
            var map = new Dictionary<object, object>();
            // Only a GameObject can be copied: a component passed in throws InvalidCastException,
            // whereas Unity copies the component's object and returns the copied component.
            var copy = Host.Copy((GameObject)original, null, map);
            foreach (var pair in map)
                if (pair.Key is Component from)
                    foreach (var field in Host.Fields(from.GetType()))
                    {
                        var value = field.GetValue(from);
                        field.SetValue(pair.Value, value != null && map.TryGetValue(value, out var mapped) ? mapped : value);
                    }
            foreach (var component in map.Values.OfType<Component>()) component.Copied();
            copy.name = original.name + "(Clone)";
            copy.clone = true;
            Host.created.Add(copy);
            Host.Awaken(copy);
            return copy;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var copy = (GameObject)Instantiate(original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static Object FindObjectOfType(Type type)
        {
            return Host.Components().FirstOrDefault(c => type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy);
        }

        // As in the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool active = true;
        internal bool inScene = true;
        internal bool clone;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }

        /// <summary>The name with its parents' names (a copy's own name alone), as the host prints it.</summary>
        internal string path { get { return transform.parent == null || clone ? name : transform.parent.gameObject.path + "/" + name; } }

        /// <summary>The first active scene object with the name.</summary>
        public static GameObject Find(string name)
        {
            // Only the plain name is compared, so a path with slashes never matches, whereas
            // Unity's Find also accepts hierarchy paths.
            return Host.objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }

        public bool activeInHierarchy
        {
            get { return active && inScene && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Host.Record(path, value ? "shown" : "hidden");
            Host.Awaken(this);
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            Host.Awaken(this);
            return component;
        }

        public bool CompareTag(string value) { return tag == value; }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public bool CompareTag(string value) { return gameObject.CompareTag(value); }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        internal virtual void Copied() { }
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                // The local position is kept, so the world position shifts with the new parent,
                // whereas Unity keeps the world position.
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            // Parent rotation and scale are ignored: the world position is just the sum of local
            // positions up the chain, unlike Unity.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Quaternion rotation
        {
            // The local rotation is returned as the world one, unlike Unity, which combines it
            // with the parents' rotations.
            get { return localRotation; }
            set { localRotation = value; }
        }

        public Transform FindChild(string childName)
        {
            return children.FirstOrDefault(t => t.gameObject.name == childName);
        }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Host.Start(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return Host.Start(this, (IEnumerator)method.Invoke(this, null), methodName);
        }

        public void StopCoroutine(string methodName)
        {
            Host.coroutines.RemoveAll(c => c.owner == this && c.name == methodName);
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string name;
        internal float resumeTime;
        internal int resumeFrame;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
