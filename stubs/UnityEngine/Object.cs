// Stand-in of the engine (not the engine): objects, components, transforms and scripts, written
// from what the scripts in src/ call. The frames that drive them are in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        // Copies the hierarchy with its components; fields that point inside it point at the copies.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var copies = new Dictionary<Object, Object>();
            GameObject copy = source.Copy(copies);
            foreach (Component component in copies.Values.OfType<Component>())
            {
                for (Type type = component.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(component) is Object target && copies.TryGetValue(target, out Object pointed))
                        {
                            field.SetValue(component, pointed);
                        }
                    }
                }
            }
            // Every copy comes out active here, while Unity's Instantiate keeps the original's
            // active state, so an inactive original gives an inactive clone there.
            copy.activeSelf = true;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Host.Wake();
            return (T)copies[original];
        }

        public static void Destroy(Object obj)
        {
            Host.doomed.Add(obj);
        }

        public static T FindObjectOfType<T>() where T : Object =>
            Host.Live().SelectMany(o => o.components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; internal set; } = true;
        internal bool inScene;
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            inScene = true;
            Host.objects.Add(this);
        }

        internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool Live => inScene && !destroyed && activeInHierarchy;

        public static GameObject Find(string name) => Host.Live().FirstOrDefault(o => o.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => Host.Live().FirstOrDefault(o => o.tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Live().Where(o => o.tag == tag).ToArray();

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value)
            {
                Host.Wake();
            }
        }

        /// <summary>
        /// Only compares the strings; Unity's CompareTag reports an error for a tag that is not
        /// defined.
        /// </summary>
        public bool CompareTag(string tag) => this.tag == tag;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake runs during this call, unlike Unity's AddComponent on an active object.
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        internal GameObject Copy(Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(name) { tag = tag, layer = layer, activeSelf = activeSelf };
            copies[this] = copy;
            copies[transform] = copy.transform;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            foreach (Component component in components)
            {
                Component twin = component.Twin();
                copy.components.Add(twin);
                copies[component] = twin;
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(copies).transform.parent = copy.transform;
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component Twin()
        {
            // A shallow copy: lists and arrays in fields are shared by the original and its copy,
            // whereas Unity gives the clone its own copies of serialized lists and arrays.
            var twin = (Component)MemberwiseClone();
            if (twin is MonoBehaviour script)
            {
                script.awoken = script.started = false;
            }
            return twin;
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine)
        {
            Host.StartCoroutine(this, routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Host.routines.RemoveAll(r => r.routine == routine);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Host.invokes.Add(new Host.Repeat { owner = this, method = methodName, next = Time.time + time, rate = repeatRate });
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;

        // Turns +z toward the point.
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 way = worldPosition - position;
            if (way.magnitude > 1e-5f)
            {
                float flat = MathF.Sqrt(way.x * way.x + way.z * way.z);
                rotation = Quaternion.Euler(-Mathf.Atan2(way.y, flat) * Mathf.Rad2Deg, Mathf.Atan2(way.x, way.z) * Mathf.Rad2Deg, 0f);
            }
        }
    }
}
