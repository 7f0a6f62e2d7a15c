// Unity stand-in: the engine's own frame loop, which the host runs. This is not Unity's API.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> pending = new List<Object>();

        /// <summary>
        /// One frame: Start on behaviours not yet started, Update and FixedUpdate on enabled ones,
        /// coroutines moved on, then the frame's destroys.
        /// </summary>
        public static void Step(float deltaTime)
        {
            // Takes the host's step as given; Unity measures deltaTime and caps it at
            // Time.maximumDeltaTime.
            Time.deltaTime = deltaTime;
            Coroutine[] running = coroutines.ToArray();
            for (int i = 0; i < behaviours.Count; i++)
            {
                MonoBehaviour behaviour = behaviours[i];
                if (!behaviour.started && behaviour.enabled)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (behaviour.started && behaviour.enabled)
                {
                    Call(behaviour, "Update");
                    // FixedUpdate comes once per frame, straight after Update; Unity runs it on a
                    // fixed timestep, zero or more times a frame, before Update.
                    Call(behaviour, "FixedUpdate");
                }
            }
            foreach (Coroutine coroutine in running)
            {
                coroutine.wait -= deltaTime;
                if (!coroutine.owner || (coroutine.wait <= 0.0f && !coroutine.MoveNext()))
                {
                    coroutines.Remove(coroutine);
                }
            }
            while (pending.Count > 0)
            {
                Object obj = pending[0];
                pending.RemoveAt(0);
                Kill(obj);
            }
        }

        /// <summary>
        /// Sends OnApplicationPause or OnApplicationFocus to every live behaviour.
        /// </summary>
        public static void Broadcast(string message, object value)
        {
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                Call(behaviour, message, value);
            }
        }

        internal static void Call(object target, string methodName, params object[] args)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
                if (method != null)
                {
                    method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
                    return;
                }
            }
        }

        static void Kill(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            obj.destroyed = true;
            // Plain type tests: the destroyed object already compares equal to null.
            if (obj is GameObject gameObject)
            {
                gameObject.transform.parent = null;
                foreach (Transform child in gameObject.transform.children.ToArray())
                {
                    Kill(child.gameObject);
                }
                foreach (Component component in gameObject.components.ToArray())
                {
                    Kill(component);
                }
                return;
            }
            Component removed = (Component)obj;
            removed.gameObject.components.Remove(removed);
            if (removed is MonoBehaviour behaviour)
            {
                behaviours.Remove(behaviour);
                // Only OnDestroy is sent; Unity first sends OnDisable to a behaviour that was
                // enabled.
                Call(behaviour, "OnDestroy");
            }
        }
    }
}
