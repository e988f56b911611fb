// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour (Unity engine): the message
// methods Awake, Start and Update, and coroutines with their yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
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

        public override string name
        {
            get { return m_gameObject.name; }
            set { m_gameObject.name = value; }
        }

        public Component GetComponent(Type type)
        {
            return m_gameObject.GetComponent(type);
        }

        public T GetComponent<T>()
        {
            return m_gameObject.GetComponent<T>();
        }

        internal override void OnDestroyObject()
        {
            base.OnDestroyObject();
            m_gameObject.m_components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field, so changing it sends no OnEnable or OnDisable message, unlike
        /// Unity.
        /// </summary>
        public bool enabled = true;

        internal virtual void EngineUpdate()
        {
        }
    }

    public class MonoBehaviour : Behaviour
    {
        static Dictionary<string, MethodInfo> s_messages = new Dictionary<string, MethodInfo>();

        bool m_awoken;
        internal bool m_started;

        static MethodInfo FindMessage(Type type, string message)
        {
            string key = type.FullName + "." + message;
            MethodInfo method;
            if (!s_messages.TryGetValue(key, out method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                s_messages[key] = method;
            }
            return method;
        }

        void CallMessage(string message)
        {
            MethodInfo method = FindMessage(GetType(), message);
            if (method != null)
            {
                try
                {
                    method.Invoke(this, null);
                }
                catch (TargetInvocationException e)
                {
                    // An exception thrown by Awake, Start or Update is rethrown here with its own
                    // stack trace and goes on out to the caller, so during Step it ends the frame.
                    // Unity instead logs it and carries on with the other behaviours.
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
        }

        internal void CallAwake()
        {
            if (!m_awoken)
            {
                m_awoken = true;
                CallMessage("Awake");
            }
        }

        internal void CallStart()
        {
            m_started = true;
            // If Start is written as a coroutine, the IEnumerator it returns is dropped, so no
            // line of its body runs. Unity instead runs such a Start as a coroutine.
            CallMessage("Start");
        }

        internal override void EngineUpdate()
        {
            CallMessage("Update");
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            MethodInfo method = null;
            for (Type t = GetType(); method == null && t != null; t = t.BaseType)
            {
                foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (candidate.Name == methodName && candidate.GetParameters().Length == (value == null ? 0 : 1))
                    {
                        method = candidate;
                        break;
                    }
                }
            }
            if (method == null)
            {
                Debug.LogError("Cannot start " + methodName + " as a coroutine: no such method");
                return null;
            }
            IEnumerator routine = (IEnumerator)method.Invoke(this, value == null ? null : new object[] { value });
            return Engine.StartCoroutine(this, routine, methodName);
        }

        public void StopCoroutine(string methodName)
        {
            Engine.StopCoroutines(this, methodName);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_owner;
        internal IEnumerator m_routine;
        internal string m_methodName;
        internal object m_current;
        internal float m_resumeTime;
        internal int m_resumeFrame;
        internal bool m_done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_seconds;

        public WaitForSeconds(float seconds)
        {
            m_seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }
}
