// Unity stand-in: an object of the scene, holding a Transform and components.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
        }

        /// <summary>
        /// A behaviour gets Awake at once.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour != null)
            {
                EngineLoop.behaviours.Add(behaviour);
                EngineLoop.Call(behaviour, "Awake");
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            T component = GetComponent<T>();
            for (int i = 0; component == null && i < transform.childCount; i++)
            {
                component = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
            }
            return component;
        }

        /// <summary>
        /// Calls the method, of any access, on each component that has it.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component component in components.ToArray())
            {
                EngineLoop.Call(component, methodName, value);
            }
        }
    }
}
