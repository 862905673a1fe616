// Stands in for the Unity engine (UnityEngine), which can't be had here: objects, components and
// behaviours, with only the members that the game scripts and the example host call.
using System.Collections.Generic;
using System.Linq;

#pragma warning disable 660, 661 // == is Unity's: a destroyed object reads as null; Equals stays the reference.

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        /// <summary>
        /// The clone is always active here, whatever the original's activeSelf, unlike Unity, where
        /// instantiating an inactive object gives an inactive clone.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = new GameObject(original.name + "(Clone)");
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            foreach (Component component in original.components)
            {
                Component copy = (Component)component.MemberwiseClone();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            return clone;
        }

        // Removed at the end of the frame.
        public static void Destroy(Object obj)
        {
            // Only a GameObject is accepted here, and a component throws InvalidCastException;
            // Unity's Destroy also takes a component and removes just that.
            Engine.destroying.Add((GameObject)obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }

        // As in Unity, a destroyed object reads as null.
        static bool Alive(Object obj)
        {
            return (object)obj != null && !obj.destroyed;
        }

        public static implicit operator bool(Object obj)
        {
            return Alive(obj);
        }

        public static bool operator ==(Object a, Object b)
        {
            return ReferenceEquals(a, b) || !Alive(a) && !Alive(b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override string ToString()
        {
            // Only the name is returned, unlike Unity, which appends the type in parentheses.
            return name;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool kept;

        public Transform transform = new Transform();

        public bool activeSelf { get; private set; } = true;

        // Joins the active scene.
        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(gameObject => gameObject.activeSelf && gameObject.name == name);
        }
    }

    public class Transform
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
    }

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
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Engine.Schedule(this, methodName, Engine.now + time, 0);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.Schedule(this, methodName, Engine.now + time, repeatRate);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
