// Stand-in for UnityEngine.Object (Unity engine): naming, null-equality of destroyed objects,
// Destroy, DontDestroyOnLoad, FindObjectOfType and Instantiate (a deep copy of a hierarchy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string m_name = "";
        internal bool m_destroyed;

        public virtual string name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.m_destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a);
            bool bn = IsNull(b);
            if (an || bn)
            {
                return an && bn;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            if (other == null)
            {
                return IsNull(this);
            }
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        internal virtual void OnDestroyObject()
        {
            m_destroyed = true;
        }

        public static void Destroy(Object obj)
        {
            if (!IsNull(obj))
            {
                obj.OnDestroyObject();
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            Component component = target as Component;
            if (component != null)
            {
                go = component.gameObject;
            }
            if (go != null)
            {
                go.transform.root.gameObject.m_dontDestroyOnLoad = true;
            }
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (go.activeInHierarchy)
                {
                    Component component = go.GetComponent(type);
                    if (component != null)
                    {
                        return component;
                    }
                }
            }
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectOfType(typeof(T)) as T;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate((Object)original) as T;
        }

        public static Object Instantiate(Object original)
        {
            if (IsNull(original))
            {
                return null;
            }
            Component component = original as Component;
            GameObject source = component != null ? component.gameObject : original as GameObject;
            if (source == null)
            {
                throw new ArgumentException("Instantiate: cannot copy " + original.GetType().Name);
            }

            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject copy = CopyObjects(source, null, map);
            foreach (KeyValuePair<object, object> pair in map)
            {
                Component from = pair.Key as Component;
                if (from != null && !(from is Transform))
                {
                    CopyFields(from, (Component)pair.Value, map);
                }
            }
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = source.transform.position;
            copy.transform.localRotation = source.transform.rotation;
            copy.RefreshActivation();
            return component != null ? (Object)map[component] : copy;
        }

        static GameObject CopyObjects(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name, parent);
            copy.m_activeSelf = source.m_activeSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component component in source.m_components)
            {
                if (component is Transform)
                {
                    continue;
                }
                Component added = (Component)Activator.CreateInstance(component.GetType(), true);
                copy.Attach(added);
                map[component] = added;
            }
            for (int i = 0; i < source.transform.childCount; i++)
            {
                CopyObjects(source.transform.GetChild(i).gameObject, copy.transform, map);
            }
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            Behaviour behaviour = from as Behaviour;
            if (behaviour != null)
            {
                ((Behaviour)to).enabled = behaviour.enabled;
            }
            for (Type type = from.GetType(); type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
            {
                bool stub = type.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // For types outside this assembly only public fields are copied, even those
                    // marked NonSerialized. Unity's copy skips NonSerialized fields and also
                    // copies private fields marked SerializeField.
                    if (stub || field.IsPublic)
                    {
                        field.SetValue(to, CopyValue(field.GetValue(from), map));
                    }
                }
            }
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return value;
            }
            object mapped;
            if (map.TryGetValue(value, out mapped))
            {
                return mapped;
            }
            if (value is Object)
            {
                return value;
            }
            AnimationState state = value as AnimationState;
            if (state != null)
            {
                return state.Copy();
            }
            Array array = value as Array;
            if (array != null)
            {
                Array newArray = (Array)array.Clone();
                for (int i = 0; i < newArray.Length; i++)
                {
                    newArray.SetValue(CopyValue(array.GetValue(i), map), i);
                }
                return newArray;
            }
            IList list = value as IList;
            if (list != null)
            {
                IList newList = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    newList.Add(CopyValue(item, map));
                }
                return newList;
            }
            IDictionary dictionary = value as IDictionary;
            if (dictionary != null)
            {
                IDictionary newDictionary = (IDictionary)Activator.CreateInstance(value.GetType());
                foreach (DictionaryEntry entry in dictionary)
                {
                    newDictionary[entry.Key] = CopyValue(entry.Value, map);
                }
                return newDictionary;
            }
            return value;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }
}
