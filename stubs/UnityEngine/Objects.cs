// A plain stand-in for the Unity engine: objects, components and behaviours. Nothing is drawn,
// no collision is detected and no sound is played.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        internal virtual bool Dead => false;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => a is null || a.Dead ? b is null || b.Dead : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// The object goes at the end of the frame in which t seconds are over.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            // Anything other than a GameObject is ignored here. In Unity, destroying a component
            // removes that component.
            if (obj is GameObject target)
            {
                Host.destroys.Add((Time.time + t, target));
            }
        }

        /// <summary>
        /// A component passed here throws an InvalidCastException in this stub. Unity accepts a
        /// component and keeps its GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).keep = true;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            return Copy(original, null, position, rotation);
        }

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            return Copy(original, parent, original.transform.local, original.transform.rotation);
        }

        /// <summary>
        /// Copies the name, tag and each component with its field values; position is local to
        /// the parent. The copy is active and its components get Awake.
        /// </summary>
        static GameObject Copy(GameObject original, Transform parent, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.transform.parent = parent;
            copy.transform.local = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = original.transform.localScale;
            // Only the original's own components are copied; its child objects are not. Unity
            // copies the whole hierarchy.
            foreach (var component in original.components.Skip(1))
            {
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            foreach (var component in copy.components.ToArray())
            {
                component.Send("Awake");
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new();
        internal bool killed, keep;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        internal override bool Dead => killed || transform.parent is not null && transform.parent.Dead;
        internal bool Live => !Dead && activeInHierarchy;

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (activeInHierarchy)
            {
                component.Send("Awake");
            }
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => Host.objects.Find(o => o.name == name && o.Live);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal override bool Dead => gameObject.Dead;

        public bool CompareTag(string tag) => gameObject.tag == tag;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        /// <summary>
        /// Looks at this object first, then at its children and theirs.
        /// </summary>
        public T GetComponentInChildren<T>() where T : Component
        {
            T found = GetComponent<T>();
            // Inactive children are searched as well. Unity's GetComponentInChildren with no
            // arguments skips inactive objects.
            foreach (var child in Host.objects.Where(o => ReferenceEquals(o.transform.parent, transform)))
            {
                found ??= child.transform.GetComponentInChildren<T>();
            }
            return found;
        }

        /// <summary>
        /// Sends a message by name, as Unity does, to a method of any access.
        /// </summary>
        internal object Send(string message, params object[] args)
        {
            return GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Host.Resume(this, routine);

        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Send(methodName));

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Host.invokes.Add(new Host.Call(this, methodName, repeatRate) { due = Time.time + time });
        }
    }

    public class Transform : Component
    {
        internal Vector3 local;
        Transform parentTransform;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        // A child's position moves with its parent's; nothing turns or scales it.
        public Vector3 position
        {
            get => parentTransform is null ? local : parentTransform.position + local;
            set => local = parentTransform is null ? value : value - parentTransform.position;
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                parentTransform = value;
                position = world;
            }
        }

        public void Translate(Vector3 translation) => position += translation;

        public Vector3 TransformPoint(Vector3 point)
        {
            return position + new Vector3(point.x * localScale.x, point.y * localScale.y, point.z * localScale.z);
        }
    }
}
