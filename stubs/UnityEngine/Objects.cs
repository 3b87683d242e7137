// Stand-in for the Unity engine (not on these machines): objects, components and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        /// <summary>
        /// A GameObject goes at once with all its children and components.
        /// </summary>
        public static void Destroy(Object obj)
        {
            // Here destruction happens at once, children and components included. Unity delays it
            // until after the current Update loop.
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) Destroy(child.gameObject);
                foreach (Component c in go.components) c.destroyed = true;
                Engine.objects.Remove(go);
            }
            if (obj != null) obj.destroyed = true;
        }

        /// <summary>
        /// The cast makes a component argument throw here, whereas Unity accepts a component and
        /// keeps its GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        public static T FindObjectOfType<T>() where T : Object =>
            Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;
        public bool activeSelf { get; private set; } = true;
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        internal bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only a flag changes here, and no OnEnable or OnDisable is sent, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public bool CompareTag(string tag) => this.tag == tag;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                Engine.behaviours.Add(behaviour);
                // Awake runs here even when the object is inactive, unlike Unity, which waits
                // until the object is first activated.
                Engine.Call(behaviour, "Awake");
            }
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Calls the method, public or not, on every MonoBehaviour of this object that has it.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A method that no behaviour has is skipped silently here. With its default options,
            // Unity logs an error for a message that has no receiver.
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
                Engine.Call(behaviour, methodName, value);
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);

        public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.objects.Where(o => o.activeInHierarchy && o.CompareTag(tag)).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>
        /// Runs the coroutine at once up to its first yield; the frame loop resumes it.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public void StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null));

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in Engine.coroutines.Where(c => c.owner == this)) c.done = true;
            Engine.coroutines.RemoveAll(c => c.owner == this);
        }

        public static void print(object message) => Console.WriteLine(message);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    internal class Coroutine
    {
        public MonoBehaviour owner;
        public IEnumerator routine;
        public double resumeAt;
        public int frame;
        public bool done;
    }

    /// <summary>
    /// Position and rotation. A child keeps its local position, turned by its parents' rotation.
    /// eulerAngles is the object's own rotation.
    /// </summary>
    public class Transform : Component
    {
        Vector3 local;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 eulerAngles { get; set; }

        public Vector3 position
        {
            get => parentTransform == null ? local : parentTransform.position + parentTransform.Turn(local, 1);
            set => local = parentTransform == null ? value : parentTransform.Turn(value - parentTransform.position, -1);
        }

        /// <summary>
        /// Setting the parent keeps the world position.
        /// </summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        /// <summary>
        /// Moves in the object's own space.
        /// </summary>
        public void Translate(Vector3 translation) => position += Turn(translation, 1);

        // Turns v by this object's rotation and then its parents' (way 1), or back (way -1).
        // Each rotation goes as in Unity: z first, then x, then y.
        Vector3 Turn(Vector3 v, int way)
        {
            Vector3 e = eulerAngles;
            if (way > 0)
            {
                v = Spin(Spin(Spin(v, e.z, 2), e.x, 0), e.y, 1);
                return parentTransform == null ? v : parentTransform.Turn(v, 1);
            }
            if (parentTransform != null) v = parentTransform.Turn(v, -1);
            return Spin(Spin(Spin(v, -e.y, 1), -e.x, 0), -e.z, 2);
        }

        static Vector3 Spin(Vector3 v, float degrees, int axis)
        {
            double r = degrees * Math.PI / 180;
            float c = (float)Math.Cos(r), s = (float)Math.Sin(r);
            if (axis == 0) return new Vector3(v.x, v.y * c - v.z * s, v.y * s + v.z * c);
            if (axis == 1) return new Vector3(v.x * c + v.z * s, v.y, v.z * c - v.x * s);
            return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
        }
    }
}
