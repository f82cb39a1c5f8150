// A plain stand-in for the Unity engine, so that the game scripts run without it: objects,
// components and the scene that holds them.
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

        /// <summary>A copy of a GameObject, with its children and its components' fields, in the scene;
        /// for a component, the copy's component of that type.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Component component = original as Component;
            GameObject copy = Copy(component != null ? component.gameObject : (GameObject)original, null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            // No Awake runs on the copy, here or in Host.Step, whereas Unity calls Awake on an
            // active copy before Instantiate returns.
            return component != null ? (Object)copy.GetComponent(component.GetType()) : copy;
        }

        static GameObject Copy(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name);
            copy.tag = original.tag;
            copy.activeSelf = original.activeSelf;
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                Component target = copy.Add((Component)Activator.CreateInstance(c.GetType()));
                // Field values are set as they are, so a list, or a reference into the original's
                // hierarchy, is shared with the copy. Unity instead gives the copy its own
                // serialized lists and points such references at the clone's objects.
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.IsPublic || f.IsDefined(typeof(SerializeField)))
                            f.SetValue(target, f.GetValue(c));
            }
            foreach (Transform child in original.transform.children)
                Copy(child.gameObject, copy.transform);
            return copy;
        }

        /// <summary>Removes a GameObject and its children at the end of the frame.</summary>
        public static void Destroy(Object obj) { Destroy(obj, 0); }

        public static void Destroy(Object obj, float t)
        {
            // A component passed here is ignored, while Unity removes that component from its
            // object.
            if (obj is GameObject) Host.destroys.Add(new KeyValuePair<GameObject, float>((GameObject)obj, Time.time + t));
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum Space { World, Self }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        internal bool prefab, destroyed;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = Add(new Transform());
            Host.objects.Add(this);
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        internal bool inScene { get { return !destroyed && !transform.root.gameObject.prefab; } }

        internal T Add<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component, new() { return Add(new T()); }
        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
        internal Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
        public void SetActive(bool value) { activeSelf = value; }

        /// <summary>The first active object of the scene with that name.</summary>
        public static GameObject Find(string name)
        {
            return Host.objects.FirstOrDefault(o => o.name == name && o.inScene && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public new string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        internal MethodInfo Method(string name) { return GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic); }

        public T GetComponentInChildren<T>() where T : Component
        {
            // Inactive children are searched as well, unlike Unity's GetComponentInChildren, which
            // by default returns only components on active objects.
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
                if (found == null) found = child.GetComponentInChildren<T>();
            return found;
        }

        /// <summary>Calls the method of that name on each behaviour of this object.</summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            // Behaviours are called even when the object is inactive, whereas Unity sends no
            // message to an inactive object.
            foreach (Component c in gameObject.components.ToList())
            {
                MethodInfo m = c.Method(methodName);
                if (m == null) continue;
                m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
                received = true;
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    /// <summary>Position and rotation are kept relative to the parent, so children move with it.</summary>
    public class Transform : Component
    {
        internal Vector3 localPosition;
        internal Quaternion localRotation = Quaternion.identity;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            // The parent's localScale plays no part. With an unturned parent scaled 10 and a local
            // position of (1, 0, 0), this gives the parent's position plus 1 along x, where Unity
            // gives plus 10.
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : parent.rotation.Inverse() * (value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : parent.rotation.Inverse() * value; }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        internal Transform root { get { return parent == null ? this : parent.root; } }

        /// <summary>Setting it keeps the world position and rotation.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Transform GetChild(int index) { return children[index]; }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position += relativeTo == Space.World ? translation : rotation * translation;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) { Host.StartCoroutine(this, routine); }

        public void StartCoroutine(string methodName)
        {
            StartCoroutine((IEnumerator)Method(methodName).Invoke(this, null));
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>A box of its object's localScale, turned with it.</summary>
    public class Collider : Component
    {
        /// <summary>
        /// The box uses only this object's localScale and ignores any parent's scale, which in
        /// Unity also sizes the collider.
        /// </summary>
        internal bool Overlaps(Collider other)
        {
            Transform a = transform, b = other.transform;
            Vector3 d = b.position - a.position, sa = a.localScale, sb = b.localScale;
            float reach = ((float)Math.Sqrt(Vector3.Dot(sa, sa)) + (float)Math.Sqrt(Vector3.Dot(sb, sb))) / 2;
            if (Vector3.Dot(d, d) > reach * reach) return false;
            Vector3[] axesA = Axes(a), axesB = Axes(b);
            List<Vector3> tests = axesA.Concat(axesB).ToList();
            foreach (Vector3 u in axesA)
                foreach (Vector3 v in axesB)
                    tests.Add(Vector3.Cross(u, v));
            foreach (Vector3 axis in tests)
            {
                if (Vector3.Dot(axis, axis) < 1e-6f) continue;
                if (Math.Abs(Vector3.Dot(d, axis)) > Radius(a, axesA, axis) + Radius(b, axesB, axis)) return false;
            }
            return true;
        }

        static Vector3[] Axes(Transform t)
        {
            return new[] { t.rotation * new Vector3(1, 0, 0), t.rotation * new Vector3(0, 1, 0), t.rotation * new Vector3(0, 0, 1) };
        }

        static float Radius(Transform t, Vector3[] axes, Vector3 axis)
        {
            Vector3 s = t.localScale;
            return (Math.Abs(Vector3.Dot(axes[0], axis)) * s.x + Math.Abs(Vector3.Dot(axes[1], axis)) * s.y + Math.Abs(Vector3.Dot(axes[2], axis)) * s.z) / 2;
        }
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class GUISkin : Object { }

    public class Material
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        Material ownMaterial;
        public Material material { get { return ownMaterial ?? (ownMaterial = new Material()); } }
    }

    public class GUITexture : Component
    {
        public Texture texture;
        public Color color;
        public Rect pixelInset;
    }

    public class AudioSource : Component
    {
        public float volume = 1;
    }
}
