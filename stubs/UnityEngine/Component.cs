// Stand-in for Unity's Component, Behaviour, Transform and RectTransform: the hierarchy with
// parents and children, positions (UI-style: a child's position is its parent's plus its local
// position), scale and size.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Component : Object
    {
        GameObject m_GameObject;

        internal void AttachTo(GameObject go)
        {
            m_GameObject = go;
        }

        public GameObject gameObject
        {
            get { return m_GameObject; }
        }

        public RectTransform transform
        {
            // Unity's Component.transform is a Transform; here every object carries a
            // RectTransform, so UI members are reachable without a cast.
            get { return m_GameObject.transform; }
        }

        public override string name
        {
            get { return m_GameObject.name; }
            set { m_GameObject.name = value; }
        }

        public string tag
        {
            get { return m_GameObject.tag; }
            set { m_GameObject.tag = value; }
        }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return m_GameObject.GetComponent(type);
        }

        public T[] GetComponents<T>()
        {
            return m_GameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return m_GameObject.GetComponentInChildren<T>(includeInactive);
        }
    }

    public class Behaviour : Component
    {
        [SerializeField]
        bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                {
                    return;
                }
                m_Enabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb != null && !Engine.loading && gameObject.activeInHierarchy)
                {
                    Engine.EnabledChanged(mb, value);
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_Enabled && gameObject.activeInHierarchy; }
        }
    }

    public class Transform : Component, IEnumerable
    {
        Transform m_Parent;
        readonly List<Transform> children = new List<Transform>();

        [SerializeField]
        Vector3 m_LocalPosition;
        [SerializeField]
        Vector3 m_LocalScale = Vector3.one;

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            bool wasActive = gameObject.activeInHierarchy;
            if (m_Parent != null)
            {
                m_Parent.children.Remove(this);
            }
            m_Parent = p;
            if (p != null)
            {
                p.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = world;
            }
            Engine.ParentChanged(gameObject, wasActive);
        }

        internal void DetachFromParent()
        {
            if (m_Parent != null)
            {
                m_Parent.children.Remove(this);
                m_Parent = null;
            }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public int GetSiblingIndex()
        {
            return m_Parent == null ? 0 : m_Parent.children.IndexOf(this);
        }

        public void SetSiblingIndex(int index)
        {
            if (m_Parent == null)
            {
                return;
            }
            List<Transform> list = m_Parent.children;
            list.Remove(this);
            if (index < 0)
            {
                index = 0;
            }
            if (index > list.Count)
            {
                index = list.Count;
            }
            list.Insert(index, this);
        }

        /// <summary>Enumerates a copy of the children, so changes while looping are safe.</summary>
        public IEnumerator GetEnumerator()
        {
            return new List<Transform>(children).GetEnumerator();
        }

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Vector3 position
        {
            // Unlike Unity, the parent's rotation and scale are ignored, and the world position is
            // only the sum of local positions: a child at (5,0,0) under a parent at (10,0,0)
            // scaled by 2 is at (15,0,0), where Unity puts it at (20,0,0).
            get { return m_Parent == null ? m_LocalPosition : m_Parent.position + m_LocalPosition; }
            set { m_LocalPosition = m_Parent == null ? value : value - m_Parent.position; }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }
    }

    public sealed class RectTransform : Transform
    {
        [SerializeField]
        Vector2 m_SizeDelta = new Vector2(100f, 100f);

        public Vector2 sizeDelta
        {
            get { return m_SizeDelta; }
            set { m_SizeDelta = value; }
        }

        /// <summary>The rectangle around the pivot; with anchors together its size is sizeDelta.</summary>
        public Rect rect
        {
            get { return new Rect(-m_SizeDelta.x / 2f, -m_SizeDelta.y / 2f, m_SizeDelta.x, m_SizeDelta.y); }
        }
    }
}
