// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform, coroutines and the inspector attributes. A destroyed object equals null, and a
// destroyed GameObject or component throws MissingReferenceException when used.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private static int nextId;
        internal readonly int id = ++nextId;
        internal bool destroyed;
        internal string m_Name = "";

        public string name
        {
            get { Check(); return this is Component c ? c.m_GameObject.m_Name : m_Name; }
            set { Check(); if (this is Component c) c.m_GameObject.m_Name = value; else m_Name = value; }
        }

        internal void Check()
        {
            if (destroyed)
                throw new MissingReferenceException("The object of type '" + GetType().Name + "' has been destroyed but you are still trying to access it.");
        }

        internal Object Copy() => (Object)MemberwiseClone();

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : o is null && !this;
        public override int GetHashCode() => id;

        /// <summary>Copies a GameObject's hierarchy (or a component's GameObject) with references inside the copy pointing at the copies.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            if (!original) throw new System.ArgumentException("The Object you want to instantiate is null.");
            // Any Object that is neither a GameObject nor a Component fails this cast with
            // InvalidCastException. Unity also instantiates other objects, such as a
            // ScriptableObject.
            GameObject source = original as GameObject ?? ((Component)(Object)original).m_GameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Engine.Clone(source, map);
            copy.m_Name = source.m_Name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Activate(copy);
            return (T)map[original];
        }

        /// <summary>Removes the object at the end of the frame, or after t seconds of scaled time.</summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj) Engine.QueueDestroy(obj, t);
        }

        public static Object FindObjectOfType(System.Type type)
        {
            foreach (GameObject go in Engine.ActiveObjects())
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly Transform m_Transform;
        internal bool m_Active = true;
        internal bool isAsset;
        private string m_Tag = "Untagged";

        public GameObject(string name = "New Game Object")
        {
            m_Name = name;
            m_Transform = new Transform { m_GameObject = this };
            components.Add(m_Transform);
            Engine.roots.Add(this);
        }

        public Transform transform { get { Check(); return m_Transform; } }
        public GameObject gameObject { get { Check(); return this; } }
        /// <summary>
        /// The setter accepts any string as a tag, while Unity throws a UnityException for a tag
        /// that is not defined in the project.
        /// </summary>
        public string tag { get { Check(); return m_Tag; } set { Check(); m_Tag = value; } }
        public bool activeSelf { get { Check(); return m_Active; } }
        /// <summary>
        /// Unlike the other members, this one skips Check, so a destroyed GameObject reads false
        /// here, whereas Unity throws MissingReferenceException.
        /// </summary>
        public bool activeInHierarchy => !destroyed && m_Active && (m_Transform.m_Parent == null || m_Transform.m_Parent.m_GameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            Check();
            if (m_Active == value) return;
            bool was = activeInHierarchy;
            m_Active = value;
            if (Engine.loading || isAsset) return;
            if (!was && activeInHierarchy) Engine.Activate(this);
            else if (was && !activeInHierarchy) Engine.Deactivate(this);
        }

        public T GetComponent<T>()
        {
            Check();
            foreach (Component c in components)
                if (c is T t) return t;
            return default;
        }

        public T GetComponentInChildren<T>()
        {
            foreach (GameObject go in Engine.Subtree(this))
                if (go.activeInHierarchy && go.GetComponent<T>() is T t) return t;
            return default;
        }

        public T AddComponent<T>() where T : Component
        {
            Check();
            T c = System.Activator.CreateInstance<T>();
            c.m_GameObject = this;
            components.Add(c);
            if (!Engine.loading && !isAsset && activeInHierarchy) Engine.Enable(c);
            return c;
        }

        /// <summary>The active object of that name, or the one at a "Parent/Child" path ("/Root/Child" from the root).</summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.TrimStart('/').Split('/');
            foreach (GameObject go in name.StartsWith("/") ? new List<GameObject>(Engine.roots) : Engine.ActiveObjects())
            {
                if (!go.activeInHierarchy || go.m_Name != parts[0]) continue;
                Transform t = go.m_Transform.Find(string.Join("/", parts, 1, parts.Length - 1));
                if (t != null && t.m_GameObject.activeInHierarchy) return t.m_GameObject;
            }
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var found = new List<GameObject>();
            // A tag that is not defined gives an empty array in this stub, unlike Unity, which
            // throws a UnityException.
            foreach (GameObject go in Engine.ActiveObjects())
                if (go.m_Tag == tag) found.Add(go);
            return found.ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;
        internal bool awoken, enabledCalled, started;

        public GameObject gameObject { get { Check(); return m_GameObject; } }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    /// <summary>
    /// This Behaviour has no enabled flag, so a script can only be switched off with its
    /// GameObject; Unity's Behaviour has enabled.
    /// </summary>
    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Calls the named method of this script, private ones too, after t seconds of scaled time.</summary>
        public void Invoke(string methodName, float time) => Engine.QueueInvoke(this, methodName, time);

        /// <summary>Runs the routine up to its first yield now, then one step a frame.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) Engine.coroutines.Add((this, routine));
            return new Coroutine();
        }
    }

    public sealed class Coroutine { }
    public class YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public enum Space { World, Self }

    public class Transform : Component
    {
        internal Transform m_Parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent
        {
            get => m_Parent;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                if (m_Parent != null) m_Parent.children.Remove(this); else Engine.roots.Remove(m_GameObject);
                m_Parent = value;
                if (value != null) value.children.Add(this); else Engine.roots.Add(m_GameObject);
                // Only position and rotation are kept and localScale is left as it was, whereas
                // Unity's parent setter also adjusts it to keep the world scale.
                position = p;
                rotation = r;
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            // Parent scale plays no part in either direction, whereas Unity's world position
            // applies the parents' scale to localPosition.
            get => m_Parent == null ? localPosition : m_Parent.position + m_Parent.rotation * localPosition;
            set => localPosition = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * (value - m_Parent.position);
        }

        public Quaternion rotation
        {
            get => m_Parent == null ? localRotation : m_Parent.rotation * localRotation;
            set => localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
        public Vector3 right => rotation * Vector3.right;

        /// <summary>The descendant at a "Child/Grandchild" path, inactive ones too.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            if (path.Length == 0) return t;
            foreach (string part in path.Split('/'))
            {
                t = t.children.Find(c => c.m_GameObject.m_Name == part);
                if (t == null) return null;
            }
            return t;
        }

        public void Translate(Vector3 translation, Space relativeTo = Space.Self) =>
            position += relativeTo == Space.World ? translation : rotation * translation;

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            if (relativeTo == Space.Self) localRotation = localRotation * Quaternion.Euler(eulers);
            else rotation = Quaternion.Euler(eulers) * rotation;
        }
    }

    public class MissingReferenceException : System.Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }

    public sealed class HeaderAttribute : System.Attribute { public HeaderAttribute(string header) { } }
    public sealed class HideInInspector : System.Attribute { }
    public sealed class RangeAttribute : System.Attribute { public RangeAttribute(float min, float max) { } }
    public sealed class ExecuteInEditMode : System.Attribute { }
    /// <summary>
    /// The type is ignored and AddComponent adds nothing for it, whereas Unity adds the required
    /// component along with the script.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : System.Attribute { public RequireComponent(System.Type type) { } }
}
