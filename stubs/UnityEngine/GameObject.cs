// Stand-in for UnityEngine.GameObject (Unity engine): components, activation with Awake on first
// activation, Find among active objects, and SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        internal bool m_dontDestroyOnLoad;
        internal bool m_isAsset;
        private Transform m_transform;

        public GameObject(string name) : this(name, null)
        {
        }

        internal GameObject(string name, Transform parent)
        {
            this.name = name;
            m_transform = new Transform();
            Attach(m_transform);
            if (parent != null)
            {
                m_transform.SetParentRaw(parent);
            }
            Engine.Register(this);
        }

        public Transform transform
        {
            get { return m_transform; }
        }

        public bool activeSelf
        {
            get { return m_activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (!m_activeSelf || m_destroyed)
                {
                    return false;
                }
                Transform parent = m_transform.parent;
                if (parent == null)
                {
                    return !m_isAsset;
                }
                return parent.gameObject.activeInHierarchy;
            }
        }

        internal void Attach(Component component)
        {
            component.m_gameObject = this;
            m_components.Add(component);
        }

        public void SetActive(bool value)
        {
            m_activeSelf = value;
            RefreshActivation();
        }

        internal void RefreshActivation()
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (Component component in m_components.ToArray())
            {
                MonoBehaviour behaviour = component as MonoBehaviour;
                if (behaviour != null)
                {
                    behaviour.CallAwake();
                }
            }
            for (int i = 0; i < m_transform.childCount; i++)
            {
                m_transform.GetChild(i).gameObject.RefreshActivation();
            }
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            Attach(component);
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour != null && activeInHierarchy)
            {
                behaviour.CallAwake();
            }
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component component in m_components)
            {
                if (type.IsInstanceOfType(component) && !component.m_destroyed)
                {
                    return component;
                }
            }
            return null;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component component in m_components)
            {
                if (component is T && !component.m_destroyed)
                {
                    list.Add((T)(object)component);
                }
            }
            return list.ToArray();
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.SceneObjects())
            {
                // Only the plain name is compared, so a path with slashes never matches. Unity's
                // Find walks such a path through the hierarchy.
                if (go.name == name && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }

        public void SendMessage(string methodName, object value = null)
        {
            bool found = false;
            foreach (Component component in m_components.ToArray())
            {
                MethodInfo method = null;
                for (Type type = component.GetType(); method == null && type != null; type = type.BaseType)
                {
                    foreach (MethodInfo candidate in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (candidate.Name == methodName && candidate.GetParameters().Length <= 1)
                        {
                            method = candidate;
                            break;
                        }
                    }
                }
                if (method != null)
                {
                    found = true;
                    // An exception in the receiver reaches the caller wrapped in
                    // TargetInvocationException. Unity logs it instead.
                    method.Invoke(component, method.GetParameters().Length == 0 ? null : new object[] { value });
                }
            }
            if (!found)
            {
                Debug.LogError("No component on " + name + " takes the message " + methodName);
            }
        }

        internal override void OnDestroyObject()
        {
            base.OnDestroyObject();
            foreach (Component component in m_components)
            {
                component.m_destroyed = true;
            }
            for (int i = m_transform.childCount - 1; i >= 0; i--)
            {
                m_transform.GetChild(i).gameObject.OnDestroyObject();
            }
            m_transform.SetParentRaw(null);
            Engine.Unregister(this);
        }
    }
}
