// Stand-in for the DemoObserver event bus, outside code that no registry serves: listeners per
// EventID, and PostEvent calls each with its param.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DemoObserver
{
    /// <summary>
    /// Keeps the listeners on an object that creates itself on first use, so they go with the scene.
    /// </summary>
    internal class EventDispatcher : MonoBehaviour
    {
        static EventDispatcher instance;
        readonly Dictionary<EventID, Action<object>> listeners = new Dictionary<EventID, Action<object>>();

        public static EventDispatcher Instance
        {
            get
            {
                if (instance == null)
                    instance = new GameObject("EventDispatcher").AddComponent<EventDispatcher>();
                return instance;
            }
        }

        public void RegisterListener(EventID id, Action<object> callback)
        {
            listeners.TryGetValue(id, out var current);
            listeners[id] = current + callback;
        }

        public void RemoveListener(EventID id, Action<object> callback)
        {
            if (listeners.TryGetValue(id, out var current))
                listeners[id] = current - callback;
        }

        public void PostEvent(EventID id, object param)
        {
            if (listeners.TryGetValue(id, out var callbacks))
                callbacks?.Invoke(param);
        }
    }

    public static class EventDispatcherExtension
    {
        public static void RegisterListener(this MonoBehaviour listener, EventID id, Action<object> callback)
        {
            EventDispatcher.Instance.RegisterListener(id, callback);
        }

        public static void RemoveEvent(this MonoBehaviour listener, EventID id, Action<object> callback)
        {
            EventDispatcher.Instance.RemoveListener(id, callback);
        }

        public static void PostEvent(this MonoBehaviour sender, EventID id, object param = null)
        {
            EventDispatcher.Instance.PostEvent(id, param);
        }
    }
}
