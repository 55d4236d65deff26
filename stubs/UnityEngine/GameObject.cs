// Stand-in for Unity's GameObject: components, tags, activation with the messages Unity sends,
// and GetComponent that also finds components on inactive objects.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();
        readonly RectTransform m_Transform;
        bool m_ActiveSelf = true;

        /// <summary>
        /// Any string is accepted here, whereas Unity throws when a tag that is not defined in the
        /// project is set.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            // Every object here gets a RectTransform, whereas Unity gives a plain Transform to
            // objects that are not UI elements.
            m_Transform = new RectTransform();
            Attach(m_Transform);
            Engine.Register(this);
        }

        public RectTransform transform
        {
            get { return m_Transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (!m_ActiveSelf || destroyed)
                {
                    return false;
                }
                Transform parent = m_Transform.parent;
                return parent == null || parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
            {
                return;
            }
            bool before = activeInHierarchy;
            m_ActiveSelf = value;
            bool after = activeInHierarchy;
            if (before == after || Engine.loading)
            {
                return;
            }
            if (after)
            {
                Engine.Awaken(this);
            }
            else
            {
                Engine.Deactivated(this);
            }
        }

        internal void SetActiveSilently(bool value)
        {
            m_ActiveSelf = value;
        }

        internal List<Component> AllComponents()
        {
            return components;
        }

        void Attach(Component c)
        {
            c.AttachTo(this);
            components.Add(c);
        }

        internal void Detach(Component c)
        {
            components.Remove(c);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && !Engine.loading && activeInHierarchy)
            {
                Engine.AwakeAndEnable(mb);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> result = new List<T>();
            foreach (Component c in components)
            {
                if (c is T)
                {
                    result.Add((T)(object)c);
                }
            }
            return result.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return default(T);
            }
            T own = GetComponent<T>();
            if (own != null)
            {
                return own;
            }
            for (int i = 0; i < m_Transform.childCount; i++)
            {
                T found = m_Transform.GetChild(i).gameObject.GetComponentInChildren<T>(includeInactive);
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        /// <summary>The first active object with this tag, in the order objects were made.</summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined just gives null in this stub, unlike Unity, which throws.
            foreach (GameObject go in Engine.Objects())
            {
                if (go.tag == tag && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }
    }
}
