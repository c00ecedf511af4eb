// A plain stand-in for the Unity engine, written from the scripts' calls: objects, components and
// the scene graph. Objects keep the state that the scripts set, for the host to read.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        // A destroyed object compares equal to null, as in the engine.
        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj)
        {
            // Marks the object destroyed at once; Unity defers the destruction to the end of the
            // frame.
            obj.destroyed = true;
            if (obj is GameObject g)
            {
                foreach (Component c in g.components)
                    c.destroyed = true;
                foreach (Transform child in g.transform.children)
                    Destroy(child.gameObject);
            }
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform;
        public List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool waking = value && !activeSelf;
            activeSelf = value;
            if (waking)
                Engine.Awaken(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this, name = name };
            components.Add(component);
            // Unity runs Awake as soon as a script is added to an active object; here it waits for
            // Engine.Awaken.
            if (component is MonoBehaviour behaviour)
                Engine.behaviours.Add(behaviour);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            // Unity throws MissingReferenceException here.
            if (destroyed)
                throw new InvalidOperationException("The GameObject " + name + " has been destroyed.");
            foreach (Component c in components)
                if (c is T found)
                    return found;
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.FindAll(o => o && o.activeInHierarchy && o.tag == tag).ToArray();
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.objects.Find(o => o && o.activeInHierarchy && o.tag == tag);
        }

        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy)
                return;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour behaviour)
                    Engine.Send(behaviour, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() where T : Component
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
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Advance(new Engine.Routine { owner = this, body = routine });
        }
    }

    /// <summary>
    /// World values only: a parent does not move its children.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Transform parent;
        internal List<Transform> children = new List<Transform>();

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform p)
        {
            // Unity also removes the child from its old parent and accepts null to unparent; this
            // only adds to the new parent, and null throws.
            parent = p;
            p.children.Add(this);
        }

        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            float yaw = MathF.Atan2(d.x, d.z), pitch = MathF.Atan2(-d.y, MathF.Sqrt(d.x * d.x + d.z * d.z));
            rotation = Quaternion.Euler(pitch * 180 / MathF.PI, yaw * 180 / MathF.PI, 0);
        }
    }
}
