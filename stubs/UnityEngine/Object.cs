// A stand-in for the Unity engine: objects, components, their messages and the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class SerializeField : Attribute
    {
    }

    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored: AddComponent here adds no required component, while Unity adds it.
        /// </summary>
        public RequireComponent(Type type)
        {
        }
    }

    public class Object
    {
        public string name { get; set; }

        internal virtual bool destroyed { get; set; }

        /// <summary>A destroyed object equals null.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aGone = a is null || a.destroyed, bGone = b is null || b.destroyed;
            return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Clones original's GameObject with its children and components. A field that points into
        /// the original hierarchy points at the clone's counterpart; other references are shared.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var clones = new Dictionary<Object, Object>();
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject clone = source.Clone(parent, clones);
            foreach (Component component in clones.Values.OfType<Component>())
            {
                for (Type type = component.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(component) is Object value && clones.TryGetValue(value, out Object counterpart))
                            field.SetValue(component, counterpart);
                    }
                }
            }
            clone.Wake();
            return (T)clones[original];
        }

        /// <summary>The object and its children get no further messages.</summary>
        public static void Destroy(Object obj)
        {
            // Only a GameObject is accepted, so a component throws on the cast. It goes at once
            // and gets no OnDestroy. Unity also destroys components, sends OnDestroy and delays
            // the destruction to the end of the frame.
            GameObject gameObject = (GameObject)obj;
            gameObject.transform.SetParent(null, false);
            SceneManager.roots.Remove(gameObject);
            gameObject.MarkDestroyed();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal string scene;
        bool _active = true;

        /// <summary>A new root belongs to the scene being loaded, else to the first loaded scene.</summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            scene = SceneManager.building ?? SceneManager.loaded.FirstOrDefault();
            SceneManager.roots.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf => _active;
        public bool activeInHierarchy => _active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            _active = value;
            // Only Awake is sent; Unity also sends OnEnable or OnDisable.
            Wake();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            Wake();
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>Itself first, then its children depth first; active objects only.</summary>
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy)
                return default;
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
            {
                if (found == null)
                    found = child.gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        /// <summary>Runs Awake once on each component active in the hierarchy, unless a scene is being built.</summary>
        internal void Wake()
        {
            if (SceneManager.building != null)
                return;
            foreach (Component component in components.ToList())
            {
                if (!component.awoken && activeInHierarchy)
                {
                    component.awoken = true;
                    component.Send("Awake");
                }
            }
            foreach (Transform child in transform.children.ToList())
                child.gameObject.Wake();
        }

        internal GameObject Clone(Transform parent, Dictionary<Object, Object> clones)
        {
            // The clone keeps the name as it is; Unity appends (Clone).
            var clone = new GameObject(name);
            clone._active = _active;
            clone.transform.SetParent(parent, false);
            clone.transform.localPosition = transform.localPosition;
            clone.transform.localRotation = transform.localRotation;
            clones[this] = clone;
            clones[transform] = clone.transform;
            foreach (Component component in components.Skip(1))
            {
                Component copy = component.Copy();
                copy.gameObject = clone;
                clone.components.Add(copy);
                clones[component] = copy;
            }
            foreach (Transform child in transform.children)
                child.gameObject.Clone(clone.transform, clones);
            return clone;
        }

        internal void MarkDestroyed()
        {
            destroyed = true;
            foreach (Transform child in transform.children)
                child.gameObject.MarkDestroyed();
        }

        internal void Collect(List<Behaviour> behaviours)
        {
            behaviours.AddRange(components.OfType<Behaviour>());
            foreach (Transform child in transform.children)
                child.gameObject.Collect(behaviours);
        }
    }

    public class Component : Object
    {
        static readonly Dictionary<(Type, string), MethodInfo> Messages = new Dictionary<(Type, string), MethodInfo>();

        internal bool awoken;
        internal bool started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal override bool destroyed => gameObject.destroyed;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        internal Component Copy()
        {
            // Every field is copied, non-serialized ones too, and arrays and lists are shared.
            // Unity's Instantiate copies only serialized fields, into new arrays and lists.
            var copy = (Component)MemberwiseClone();
            copy.awoken = copy.started = false;
            if (copy is MonoBehaviour behaviour)
                behaviour.coroutines = null;
            return copy;
        }

        /// <summary>Calls the message method of that name, at any access level, if the component has one.</summary>
        internal void Send(string message)
        {
            if (!Messages.TryGetValue((GetType(), message), out MethodInfo method))
            {
                for (Type type = GetType(); method == null && type != typeof(Component); type = type.BaseType)
                    method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                Messages[(GetType(), message)] = method;
            }
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;

        internal bool runs => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal List<IEnumerator> coroutines;

        /// <summary>Runs the routine to its first yield at once; the frame loop resumes it once a frame.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                (coroutines ??= new List<IEnumerator>()).Add(routine);
        }

        internal void ResumeCoroutines()
        {
            if (coroutines != null)
                coroutines.RemoveAll(routine => !routine.MoveNext());
        }
    }

    /// <summary>World values compose through the parents; there is no scale.</summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Vector3 position
        {
            get => parent is null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent is null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent is null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent is null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value.x, value.y, value.z);
        }

        public Vector3 localEulerAngles
        {
            get => localRotation.eulerAngles;
            set => localRotation = Quaternion.Euler(value.x, value.y, value.z);
        }

        public Vector3 forward
        {
            get => rotation * Vector3.forward;
            set => rotation = Quaternion.LookRotation(value);
        }

        /// <summary>Turns by angle degrees about axis, taken in local space.</summary>
        public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);

        /// <summary>The local position and rotation stay as they are.</summary>
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (parent is null)
                SceneManager.roots.Remove(gameObject);
            else
                parent.children.Remove(this);
            // worldPositionStays is ignored; Unity, given true, changes the local values to keep
            // the world ones.
            parent = newParent;
            if (parent is null)
                SceneManager.roots.Add(gameObject);
            else
                parent.children.Add(this);
        }
    }
}
