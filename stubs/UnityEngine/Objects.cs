// Stand-in for the Unity engine, which can't run here: scene objects, components and the frame
// loop, with only the members the game's scripts call. Engine is the host's side (the frame loop
// and the scene list), which Unity keeps to itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Clones a GameObject with fresh copies of its components' public fields, placed at the
        /// given position and rotation; Awake runs on each copy.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var clone = Clone(original as GameObject);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone as T;
        }

        /// <summary>
        /// The original's position and rotation are taken as local to parent.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var clone = Clone(original as GameObject);
            clone.transform.parent = parent;
            clone.transform.localPosition = (original as GameObject).transform.localPosition;
            clone.transform.localRotation = (original as GameObject).transform.localRotation;
            return clone as T;
        }

        private static GameObject Clone(GameObject original)
        {
            var clone = new GameObject(original.name + "(Clone)");
            clone.SetActive(original.activeSelf);
            foreach (var component in original.Components)
            {
                var copy = (Component)Activator.CreateInstance(component.GetType());
                foreach (var field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    var value = field.GetValue(component);
                    if (value is IList list)
                        value = Activator.CreateInstance(list.GetType(), list);
                    field.SetValue(copy, value);
                }
                clone.Attach(copy);
            }
            foreach (var component in clone.Components.ToArray())
                Engine.Send(component, "Awake");
            return clone;
        }

        /// <summary>
        /// Destroys a GameObject with its children: OnDestroy runs on its behaviours and it leaves
        /// the scene.
        /// </summary>
        public static void Destroy(Object obj)
        {
            var gameObject = obj as GameObject;
            if (gameObject == null || gameObject.destroyed)
                return;
            gameObject.destroyed = true;
            Engine.Objects.Remove(gameObject);
            foreach (var component in gameObject.Components)
                Engine.Send(component, "OnDestroy");
            foreach (var child in Engine.Objects.FindAll(o => o.transform.parent == gameObject.transform))
                Destroy(child);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        internal bool destroyed;
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = Attach(new Transform());
            Engine.Objects.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf { get { return active; } }

        /// <summary>
        /// Active itself and under active parents, as the frame loop and the events need.
        /// </summary>
        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
        }

        public T GetComponent<T>()
        {
            foreach (var component in Components)
                if (component is T found)
                    return found;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            return Components.OfType<T>().ToArray();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = Attach(new T());
            Engine.Send(component, "Awake");
            return component;
        }

        /// <summary>
        /// A RectTransform takes the place of the plain Transform.
        /// </summary>
        internal T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            if (component is Transform newTransform)
            {
                if (transform != null)
                {
                    Components.Remove(transform);
                    newTransform.parent = transform.parent;
                }
                transform = newTransform;
                Components.Insert(0, component);
            }
            else
            {
                Components.Add(component);
            }
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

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

        /// <summary>
        /// Runs the routine to its first yield now; the frame loop resumes it once a frame.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                Engine.Coroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(this, routine));
        }
    }

    /// <summary>
    /// Keeps its pose local to its parent; position and rotation are the world pose. Scale is not
    /// kept.
    /// </summary>
    public class Transform : Component
    {
        private Transform parentTransform;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
            set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        /// <summary>
        /// Setting the parent keeps the world pose.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                var worldPosition = position;
                var worldRotation = rotation;
                parentTransform = value;
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        public void Rotate(Vector3 eulers)
        {
            Rotate(eulers.x, eulers.y, eulers.z);
        }
    }

    public class RectTransform : Transform
    {
    }

    /// <summary>
    /// The host's side of the engine: the objects of the loaded scene, the frame loop, the scene
    /// builder that SceneManager.LoadScene calls, and whether Application.Quit was called.
    /// </summary>
    public static class Engine
    {
        public static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<KeyValuePair<MonoBehaviour, IEnumerator>> Coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
        public static Action<string> SceneBuilder;
        public static bool QuitRequested;

        /// <summary>
        /// One frame: Start once for each enabled behaviour of an active object that has not
        /// started, then Update on each, then each running coroutine is resumed.
        /// </summary>
        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            var behaviours = new List<MonoBehaviour>();
            foreach (var gameObject in Objects.ToArray())
                if (gameObject.activeInHierarchy)
                    foreach (var component in gameObject.Components)
                        if (component is MonoBehaviour behaviour && behaviour.enabled)
                            behaviours.Add(behaviour);

            foreach (var behaviour in behaviours)
            {
                if (!behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (var behaviour in behaviours)
                if (behaviour.gameObject.activeInHierarchy)
                    Send(behaviour, "Update");

            foreach (var coroutine in Coroutines.ToArray())
            {
                if (!coroutine.Key.gameObject.activeInHierarchy || !coroutine.Value.MoveNext())
                    Coroutines.Remove(coroutine);
            }
        }

        /// <summary>
        /// Calls a message method such as Awake or Update, public or not, when the component has
        /// one.
        /// </summary>
        internal static void Send(Component component, string message)
        {
            var method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method != null)
                method.Invoke(component, null);
        }
    }
}
