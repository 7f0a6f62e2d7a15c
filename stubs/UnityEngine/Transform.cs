// Unity stand-in: position, scale and tilt of a GameObject in its parent. Points are placed by
// position and scale; there is no renderer here, so the tilt is kept but not applied to points.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 localPosition = Vector3.zero;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation;
        internal readonly List<Transform> children = new List<Transform>();
        Transform m_parent;

        public Transform parent
        {
            get
            {
                return m_parent;
            }
            set
            {
                if (m_parent != null)
                {
                    m_parent.children.Remove(this);
                }
                m_parent = value;
                if (m_parent != null)
                {
                    m_parent.children.Add(this);
                }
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

        public Vector3 TransformPoint(Vector3 position)
        {
            Vector3 point = new Vector3(position.x * localScale.x, position.y * localScale.y, position.z * localScale.z) + localPosition;
            return m_parent != null ? m_parent.TransformPoint(point) : point;
        }

        public Matrix4x4 localToWorldMatrix
        {
            get { return new Matrix4x4(); }
        }
    }
}
