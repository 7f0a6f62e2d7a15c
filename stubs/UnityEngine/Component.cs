// Unity stand-in: a part of a GameObject.
namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public T GetComponentInParent<T>()
        {
            T component = GetComponent<T>();
            if (component == null && transform.parent != null)
            {
                return transform.parent.GetComponentInParent<T>();
            }
            return component;
        }
    }
}
