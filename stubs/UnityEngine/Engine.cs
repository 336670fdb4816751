// Stands in for the Unity engine: the scene, frames, key presses and the log.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    // The engine's own part, which a host drives: a new scene, prefabs kept out of it, key presses and frames.
    public static class Engine
    {
        internal static List<GameObject> scene = new List<GameObject> ();
        internal static HashSet<GameObject> destroyed = new HashSet<GameObject> ();
        static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour> ();

        public static void NewScene ()
        {
            scene.Clear ();
            destroyed.Clear ();
            started.Clear ();
            Input.keys.Clear ();
        }

        // Takes the object, with its children, out of the scene: a prefab, which Instantiate copies into it.
        public static T Asset<T> (T asset) where T : Component
        {
            Remove (asset.gameObject);
            return asset;
        }

        public static void Press (KeyCode key)
        {
            Input.keys.Add (key);
        }

        // Start on each behaviour not yet started, in the order the objects were made, then Update, then the Destroys.
        public static void Frame ()
        {
            for (int i = 0; i < scene.Count; i++)
                foreach (var behaviour in scene[i].GetComponents<MonoBehaviour> ())
                    if (scene[i].activeSelf && started.Add (behaviour))
                        Call (behaviour, "Start");
            foreach (var gameObject in scene.ToArray ())
                foreach (var behaviour in gameObject.GetComponents<MonoBehaviour> ())
                    if (gameObject.activeSelf && started.Contains (behaviour))
                        Call (behaviour, "Update");
            foreach (var gameObject in destroyed)
            {
                gameObject.transform.SetParent (null);
                Remove (gameObject);
            }
            destroyed.Clear ();
            Input.keys.Clear ();
        }

        static void Remove (GameObject gameObject)
        {
            scene.Remove (gameObject);
            foreach (var child in gameObject.transform.children)
                Remove (child.gameObject);
        }

        internal static void Call (MonoBehaviour behaviour, string methodName)
        {
            var method = behaviour.GetType ().GetMethod (methodName,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method != null)
                method.Invoke (behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public static class Input
    {
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode> ();

        public static bool GetKeyDown (KeyCode key)
        {
            return keys.Contains (key);
        }
    }

    public enum KeyCode
    {
        UpArrow,
        DownArrow,
        LeftArrow,
        RightArrow,
        B
    }

    public static class Debug
    {
        public static void Log (object message)
        {
            // Writes to standard error, where Unity writes to its own log and console.
            Console.Error.WriteLine (message);
        }
    }

    public enum SendMessageOptions
    {
        DontRequireReceiver
    }

    [AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored, so adding a component never adds the one it requires, unlike Unity,
        /// which adds it.
        /// </summary>
        public RequireComponent (Type requiredComponent)
        {
        }
    }
}
