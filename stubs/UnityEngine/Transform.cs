// Stand-in for UnityEngine.Transform (Unity engine): the hierarchy, local and world position,
// rotation and scale composed through the parents, direction vectors and LookAt.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        Transform m_parent;
        List<Transform> m_children = new List<Transform>();
        /// <summary>
        /// These are public fields here, so a single component such as localPosition.x can be
        /// assigned directly. In Unity they are properties, and that assignment does not compile.
        /// </summary>
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return m_parent; }
            set
            {
                Vector3 position = this.position;
                Quaternion rotation = this.rotation;
                Vector3 scale = lossyScale;
                SetParentRaw(value);
                this.position = position;
                this.rotation = rotation;
                Vector3 parentScale = m_parent == null ? Vector3.one : m_parent.lossyScale;
                localScale = new Vector3(scale.x / parentScale.x, scale.y / parentScale.y, scale.z / parentScale.z);
                gameObject.RefreshActivation();
            }
        }

        internal void SetParentRaw(Transform value)
        {
            if (m_parent != null)
            {
                m_parent.m_children.Remove(this);
            }
            m_parent = value;
            if (m_parent != null)
            {
                m_parent.m_children.Add(this);
            }
        }

        public Transform root
        {
            get { return m_parent == null ? this : m_parent.root; }
        }

        public int childCount
        {
            get { return m_children.Count; }
        }

        public Transform GetChild(int index)
        {
            return m_children[index];
        }

        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.m_children)
                {
                    if (child.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                current = next;
            }
            return current;
        }

        public Vector3 lossyScale
        {
            get { return m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get
            {
                if (m_parent == null)
                {
                    return localPosition;
                }
                return m_parent.position + m_parent.rotation * Vector3.Scale(m_parent.lossyScale, localPosition);
            }
            set
            {
                if (m_parent == null)
                {
                    localPosition = value;
                }
                else
                {
                    Vector3 local = Quaternion.Inverse(m_parent.rotation) * (value - m_parent.position);
                    Vector3 scale = m_parent.lossyScale;
                    localPosition = new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
                }
            }
        }

        public Quaternion rotation
        {
            get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
            set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public void LookAt(Transform target)
        {
            LookAt(target.position);
        }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 direction = worldPosition - position;
            if (direction.magnitude > 1e-6f)
            {
                rotation = Quaternion.LookRotation(direction, Vector3.up);
            }
        }
    }
}
