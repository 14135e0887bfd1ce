// Stand-in for the Unity engine: objects, components and transforms, with no renderer behind them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        private string m_Name;

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            // Only a GameObject can be destroyed here: a component passed in fails the cast, where
            // Unity removes just that component.
            Engine.doomed.Add((GameObject)obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.kept = true;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only GameObjects can be copied here; Unity's Instantiate also takes a component and
            // returns the copy's matching component.
            return (T)(Object)GameObject.Copy((GameObject)(Object)original);
        }

        internal Object Clone()
        {
            return (Object)MemberwiseClone();
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool kept, destroyed;
        internal readonly List<Component> components = new List<Component>();

        /// <summary>Pass typeof(RectTransform) among the types for a UI object.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            Engine.objects.Add(this);
            foreach (Type type in components.Where(t => t != typeof(RectTransform)))
                AddComponent(type);
        }

        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// No OnEnable or OnDisable is sent here, unlike Unity. Showing only sends Awake to scripts
        /// not yet awoken, and hiding stops coroutines whose object is no longer active.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value)
                foreach (MonoBehaviour script in Hierarchy().OfType<MonoBehaviour>())
                    Engine.Awake(script);
            else
                Engine.routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() => Hierarchy().OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(required.m_Type0.IsInstanceOfType))
                    AddComponent(required.m_Type0);
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour script)
                Engine.Awake(script);
            return component;
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        internal IEnumerable<Component> Hierarchy() =>
            components.Concat(transform.children.ToArray().SelectMany(c => c.gameObject.Hierarchy()));

        /// <summary>Copies the object, its children and its components' fields; a copied Button gets its own onClick.</summary>
        internal static GameObject Copy(GameObject original)
        {
            GameObject copy = new GameObject(original.name + "(Clone)", original.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            copy.tag = original.tag;
            copy.activeSelf = original.activeSelf;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.eulerAngles = original.transform.eulerAngles;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                Component clone = (Component)component.Clone();
                clone.gameObject = copy;
                if (clone is UI.Button button)
                    button.onClick = new UI.Button.ButtonClickedEvent();
                copy.components.Add(clone);
                if (clone is MonoBehaviour script)
                {
                    script.awoken = script.started = false;
                    Engine.Awake(script);
                }
            }
            foreach (Transform child in original.transform.children)
                Copy(child.gameObject).transform.SetParent(copy.transform, false);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>
        /// Returns nothing here, where Unity returns a Coroutine handle, and this stub has no
        /// StopCoroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }
    }

    /// <summary>Children follow their parent's position; rotation and scale are not passed down.</summary>
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform m_Parent;
        private Vector3 m_EulerAngles;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent { get { return m_Parent; } set { SetParent(value); } }

        public Vector3 position
        {
            get { return m_Parent == null ? localPosition : m_Parent.position + localPosition; }
            set { localPosition = m_Parent == null ? value : value - m_Parent.position; }
        }

        public Vector3 eulerAngles
        {
            get { return m_EulerAngles; }
            set { m_EulerAngles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
        }

        private static float Wrap(float angle) => (angle % 360 + 360) % 360;

        private float Radians(float degrees) => degrees * MathF.PI / 180;

        public Vector3 forward
        {
            get
            {
                float pitch = Radians(m_EulerAngles.x), yaw = Radians(m_EulerAngles.y);
                return new Vector3(MathF.Sin(yaw) * MathF.Cos(pitch), -MathF.Sin(pitch), MathF.Cos(yaw) * MathF.Cos(pitch));
            }
        }

        /// <summary>
        /// Only yaw is used, so roll about z is ignored here, while Unity's right turns with it.
        /// </summary>
        public Vector3 right => new Vector3(MathF.Cos(Radians(m_EulerAngles.y)), 0, -MathF.Sin(Radians(m_EulerAngles.y)));

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            m_Parent?.children.Remove(this);
            m_Parent = p;
            p?.children.Add(this);
            if (worldPositionStays)
                position = world;
        }

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        public void DetachChildren()
        {
            foreach (Transform child in children.ToArray())
                child.parent = null;
        }
    }

    public class RectTransform : Transform
    {
    }

    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }
}
