// Stands in for the Unity engine: objects, components and assets, doing the real work without rendering.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string objectName;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static T Instantiate<T> (T original) where T : Component
        {
            var copy = original.gameObject.Copy ();
            return (T)copy.components[original.gameObject.components.IndexOf (original)];
        }

        public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Component
        {
            var copy = Instantiate (original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static void Destroy (Object gameObject)
        {
            // Only a GameObject can be destroyed here; Unity also accepts a component and removes
            // just that component.
            Engine.destroyed.Add ((GameObject)gameObject);
        }

        public static T FindObjectOfType<T> () where T : Object
        {
            // Checks only the object's own active flag; Unity also skips objects that sit under an
            // inactive parent.
            return Engine.scene.Where (gameObject => gameObject.activeSelf)
                .SelectMany (gameObject => gameObject.components).OfType<T> ().FirstOrDefault ();
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component> ();

        public GameObject (string name)
        {
            this.name = name;
            activeSelf = true;
            AddComponent<Transform> ();
            Engine.scene.Add (this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf { get; private set; }

        public void SetActive (bool value)
        {
            activeSelf = value;
        }

        // A RectTransform takes the place of the plain Transform, as in Unity.
        public T AddComponent<T> () where T : Component, new ()
        {
            return (T)Add (new T ());
        }

        Component Add (Component component)
        {
            component.gameObject = this;
            if (component is Transform)
            {
                components.Remove (transform);
                transform = (Transform)component;
            }
            components.Add (component);
            return component;
        }

        public T GetComponent<T> ()
        {
            return components.OfType<T> ().FirstOrDefault ();
        }

        public T[] GetComponents<T> ()
        {
            return components.OfType<T> ().ToArray ();
        }

        public T[] GetComponentsInChildren<T> ()
        {
            return components.OfType<T> ()
                .Concat (transform.children.SelectMany (child => child.gameObject.GetComponentsInChildren<T> ())).ToArray ();
        }

        internal GameObject Copy ()
        {
            var copy = new GameObject (name);
            foreach (var component in components)
                copy.Add (component.Copy ());
            foreach (var child in transform.children)
                child.gameObject.Copy ().transform.SetParent (copy.transform, false);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T> ()
        {
            return gameObject.GetComponent<T> ();
        }

        public T[] GetComponents<T> ()
        {
            return gameObject.GetComponents<T> ();
        }

        public void BroadcastMessage (string methodName, SendMessageOptions options)
        {
            foreach (var behaviour in gameObject.GetComponentsInChildren<MonoBehaviour> ())
                Engine.Call (behaviour, methodName);
        }

        /// <summary>
        /// A shallow copy: fields that point at other components keep pointing into the original,
        /// whereas Unity's Instantiate points them at the matching copies.
        /// </summary>
        internal virtual Component Copy ()
        {
            return (Component)MemberwiseClone ();
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class Camera : Component
    {
        public static Camera main
        {
            // Gives the first active camera; Unity looks for the camera tagged MainCamera.
            get { return FindObjectOfType<Camera> (); }
        }
    }

    public class Rigidbody : Component
    {
    }

    public class MeshRenderer : Component
    {
    }

    public class Sprite : Object
    {
    }
}
