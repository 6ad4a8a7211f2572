// Stand-in for the Unity engine's object model (UnityEngine): game objects, components,
// transforms, colliders and MonoBehaviour messages in Unity's order. It draws nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool m_destroyed;

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject is cloned here; a component reaches Host.Clone as null, while
            // Unity copies the component's object and returns the copy.
            return (T)(Object)Host.Clone(original as GameObject);
        }

        // Takes effect at the end of the frame, as in Unity.
        public static void Destroy(Object obj)
        {
            Host.s_destroys.Add(obj);
        }

        // A destroyed object equals null and converts to false, as in Unity.
        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.m_destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (!a || !b)
            {
                return !a && !b;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object o)
        {
            return o is Object && this == (Object)o;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name ?? GetType().Name;
        }
    }

    public class GameObject : Object
    {
        /// <summary>
        /// Any string is accepted as a tag here; Unity throws when the tag is not defined.
        /// </summary>
        public string tag = "Untagged";
        internal bool m_active = true;
        // A prefab held for Resources: it is not in the scene and runs no messages.
        internal bool m_asset;
        internal List<Component> m_components = new List<Component>();

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            // Every transform is a RectTransform here: the whole game lives on a canvas.
            attach(new RectTransform());
            Host.s_objects.Add(this);
        }

        public Transform transform
        {
            get { return (Transform)m_components[0]; }
        }

        public bool activeSelf
        {
            get { return m_active; }
        }

        internal bool inScene
        {
            get
            {
                Transform p = transform.m_parent;
                return !m_asset && !m_destroyed && m_active && (p == null || p.gameObject.inScene);
            }
        }

        public void SetActive(bool value)
        {
            if (m_active == value)
            {
                return;
            }
            bool was = inScene;
            m_active = value;
            if (was != inScene)
            {
                Host.Activate(this, !was);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            T c = Activator.CreateInstance<T>();
            attach(c);
            if (inScene)
            {
                Host.Wake(c);
            }
            return c;
        }

        internal void attach(Component c)
        {
            c.m_gameObject = this;
            m_components.Add(c);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_components)
            {
                if (c is T && !c.m_destroyed)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject
        {
            get { return m_gameObject; }
        }

        public Transform transform
        {
            get { return m_gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return m_gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here; Unity calls OnEnable or OnDisable when it changes on an active
        /// object.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken;
        internal bool m_started;

        // Calls the method by name after delay seconds of scaled time.
        public void Invoke(string methodName, float time)
        {
            Host.s_invokes.Add(new Host.Timer { m_target = this, m_method = methodName, m_time = Time.time + time });
        }

        public void CancelInvoke()
        {
            Host.s_invokes.RemoveAll(t => t.m_target == this);
        }

        public void CancelInvoke(string methodName)
        {
            Host.s_invokes.RemoveAll(t => t.m_target == this && t.m_method == methodName);
        }
    }

    public class Transform : Component
    {
        internal Transform m_parent;
        internal List<Transform> m_children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value); }
        }

        public int childCount
        {
            get { return m_children.Count; }
        }

        public Transform GetChild(int index)
        {
            return m_children[index];
        }

        // Keeps the local values; every caller sets them right after.
        public void SetParent(Transform p)
        {
            // Unity's SetParent(p) keeps the world position and changes the local values instead.
            bool was = gameObject.inScene;
            if (m_parent != null)
            {
                m_parent.m_children.Remove(this);
            }
            m_parent = p;
            if (p != null)
            {
                p.m_children.Add(this);
            }
            if (was != gameObject.inScene)
            {
                Host.Activate(gameObject, !was);
            }
        }

        public Vector3 position
        {
            get { return m_parent == null ? localPosition : m_parent.TransformPoint(localPosition); }
            set { localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }

        internal Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = localPosition + localRotation * Vector3.Scale(localScale, p);
            return m_parent == null ? v : m_parent.TransformPoint(v);
        }

        internal Vector3 InverseTransformPoint(Vector3 w)
        {
            Vector3 v = m_parent == null ? w : m_parent.InverseTransformPoint(w);
            v = Quaternion.Inverse(localRotation) * (v - localPosition);
            return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
        }

        internal Vector3 lossyScale
        {
            get
            {
                Vector3 s = m_parent == null ? Vector3.one : m_parent.lossyScale;
                return new Vector3(Math.Abs(s.x * localScale.x), Math.Abs(s.y * localScale.y), Math.Abs(s.z * localScale.z));
            }
        }

        public void Translate(Vector3 translation)
        {
            localPosition = localPosition + localRotation * translation;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class Collider : Behaviour
    {
    }

    // Overlaps are tested on world position and size; rotation is ignored.
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public class Rigidbody : Component
    {
    }
}
