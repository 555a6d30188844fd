// Stand-in for the Unity engine: only the members that the mod and the example call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal static readonly List<Object> all = new List<Object>();
        public string name;

        public Object()
        {
            all.Add(this);
        }

        public static T FindObjectOfType<T>()
        {
            return all.OfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        public GameObject(string name)
        {
            this.name = name;
        }
    }

    public class MonoBehaviour : Object
    {
        public MonoBehaviour()
        {
            // This stub runs a private Awake inside the constructor, while Unity does not support
            // new on a MonoBehaviour and calls Awake itself after AddComponent.
            GetType().GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, null);
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : new()
        {
            return new T();
        }
    }

    public static class Resources
    {
        public static T[] FindObjectsOfTypeAll<T>()
        {
            return Object.all.OfType<T>().ToArray();
        }
    }

    public static class Debug
    {
        public static void LogWarning(object message)
        {
            Console.WriteLine(message);
        }
    }
}
