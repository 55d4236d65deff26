// Stand-in for Unity's UnityEngine.Object: names, destruction at the end of the frame, Unity's
// null comparison for destroyed objects, and Instantiate cloning a whole hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Object
    {
        string m_Name = string.Empty;
        internal bool destroyed;

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x);
            bool yNull = IsNull(y);
            if (xNull || yNull)
            {
                return xNull && yNull;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (o == null && other != null)
            {
                return false;
            }
            return this == o;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }

        /// <summary>Destroyed at the end of the current frame, as Unity does.</summary>
        public static void Destroy(Object obj)
        {
            if (!IsNull(obj))
            {
                Engine.ScheduleDestroy(obj);
            }
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            if (IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject;
            if (source == null)
            {
                source = ((Component)(Object)original).gameObject;
            }
            GameObject copy = Cloner.CloneHierarchy(source, parent);
            if (original is GameObject)
            {
                return (T)(Object)copy;
            }
            return (T)(Object)copy.GetComponent(original.GetType());
        }
    }

    /// <summary>
    /// Copies a hierarchy the way Unity's serializer does: serialized fields (public or
    /// [SerializeField], not [NonSerialized]) are copied, [Serializable] classes and collections
    /// deeply, and references to objects inside the copied hierarchy point at their copies.
    /// Private fields keep the values a fresh instance gives them.
    /// </summary>
    static class Cloner
    {
        public static GameObject CloneHierarchy(GameObject source, Transform parent)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            bool wasLoading = Engine.loading;
            Engine.loading = true;
            GameObject copy;
            try
            {
                copy = CreateCopies(source, map, pairs);
                copy.name = source.name + "(Clone)";
                Dictionary<object, object> seen = new Dictionary<object, object>(new IdentityComparer());
                foreach (KeyValuePair<Component, Component> pair in pairs)
                {
                    CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map, seen, 0);
                }
                copy.transform.SetParent(parent, false);
            }
            finally
            {
                Engine.loading = wasLoading;
            }
            if (!wasLoading)
            {
                Engine.Awaken(copy);
            }
            return copy;
        }

        static GameObject CreateCopies(GameObject source, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.SetActiveSilently(source.activeSelf);
            map[source] = copy;
            Transform srcT = source.transform;
            RectTransform dstT = copy.transform;
            map[srcT] = dstT;
            pairs.Add(new KeyValuePair<Component, Component>(srcT, dstT));
            foreach (Component c in source.AllComponents())
            {
                if (c is Transform)
                {
                    continue;
                }
                Component cc = copy.AddComponent(c.GetType());
                map[c] = cc;
                pairs.Add(new KeyValuePair<Component, Component>(c, cc));
            }
            for (int i = 0; i < srcT.childCount; i++)
            {
                GameObject child = CreateCopies(srcT.GetChild(i).gameObject, map, pairs);
                child.transform.SetParent(dstT, false);
            }
            return copy;
        }

        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsNotSerialized)
            {
                return false;
            }
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map, Dictionary<object, object> seen, int depth)
        {
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!IsSerialized(f))
                    {
                        continue;
                    }
                    f.SetValue(dst, CopyValue(f.GetValue(src), f.FieldType, map, seen, depth + 1));
                }
            }
        }

        static object CopyValue(object value, Type declared, Dictionary<Object, Object> map, Dictionary<object, object> seen, int depth)
        {
            // A null stays null in the copy, whereas Unity's serializer gives a null array, List
            // or [Serializable] class field a new empty value instead.
            if (value == null)
            {
                return null;
            }
            Object uo = value as Object;
            if (!ReferenceEquals(uo, null))
            {
                Object mapped;
                return map.TryGetValue(uo, out mapped) ? mapped : uo;
            }
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string)
            {
                return value;
            }
            object done;
            // Shared references and cycles keep their shape here, with one copy per source object;
            // Unity's serializer writes such classes inline, so two fields sharing one instance
            // get separate copies.
            if (seen.TryGetValue(value, out done))
            {
                return done;
            }
            if (depth > 10)
            {
                return null;
            }
            if (type.IsArray)
            {
                Array source = (Array)value;
                Array copy = Array.CreateInstance(type.GetElementType(), source.Length);
                seen[value] = copy;
                for (int i = 0; i < source.Length; i++)
                {
                    copy.SetValue(CopyValue(source.GetValue(i), type.GetElementType(), map, seen, depth + 1), i);
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList source = (IList)value;
                IList copy = (IList)Activator.CreateInstance(type);
                seen[value] = copy;
                foreach (object item in source)
                {
                    copy.Add(CopyValue(item, type.GetGenericArguments()[0], map, seen, depth + 1));
                }
                return copy;
            }
            // Structs are returned as they are, so Object references inside them still point at
            // the source hierarchy; Unity serializes the fields of a [Serializable] struct and
            // points such references at the copies.
            if (type.IsValueType)
            {
                return value;
            }
            if (!type.IsSerializable || typeof(Delegate).IsAssignableFrom(type))
            {
                return null;
            }
            // The copy takes the value's own runtime type, not the declared type; Unity's
            // serializer uses the field's declared type, so a subclass instance comes back as that
            // base class.
            object result = Activator.CreateInstance(type, true);
            seen[value] = result;
            CopyFields(value, result, type, map, seen, depth);
            return result;
        }

        class IdentityComparer : IEqualityComparer<object>
        {
            public new bool Equals(object x, object y)
            {
                return ReferenceEquals(x, y);
            }

            public int GetHashCode(object obj)
            {
                return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj);
            }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;

        public HeaderAttribute(string header)
        {
            this.header = header;
        }
    }
}
