// Stand-in for the Unity engine, which is not part of this project: the objects, components and
// hierarchy that the scripts use, with only the members that they and the example call.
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

        /// <summary>False once destroyed, as in the engine.</summary>
        public static implicit operator bool(Object o)
        {
            return !(o is null) && !o.destroyed;
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            // With no delay, a GameObject goes at once and any other Object, such as a component,
            // stays; Unity removes either at the end of the frame.
            if (t > 0f)
                EngineHost.doomed.Add((obj, EngineHost.time + t));
            else if (obj is GameObject g && !g.destroyed)
                g.Remove();
        }

        public static Object Instantiate(Object original)
        {
            // Only a GameObject can be cloned here; Unity's Instantiate also takes a component.
            GameObject copy = ((GameObject)original).Clone(null);
            copy.name = original.name + "(Clone)";
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly List<GameObject> children = new List<GameObject>();
        internal GameObject parent;
        bool active = true;
        /// <summary>
        /// Any string is accepted, while Unity throws for a tag that the project does not define.
        /// </summary>
        public string tag = "Untagged";

        /// <summary>A new object enters the open scene at its root.</summary>
        public GameObject(string name)
        {
            this.name = name;
            EngineHost.objects.Add(this);
            AddComponent<Transform>();
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (parent is null || parent.activeInHierarchy); } }

        /// <summary>Finds an active object by name.</summary>
        public static GameObject Find(string name)
        {
            // Matches the whole name only, where Unity also takes a path with slashes.
            return EngineHost.objects.Find(g => g.name == name && g.activeInHierarchy);
        }

        public void SetActive(bool value)
        {
            active = value;
            EngineHost.Sync(this);
        }

        /// <summary>A Transform added later, such as a RectTransform, takes the place of the first.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            if (component is Transform && components.Count > 0)
                components[0] = component;
            else
                components.Add(component);
            EngineHost.Sync(this);
            return component;
        }

        public Component GetComponent(Type type)
        {
            return components.Find(type.IsInstanceOfType);
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>() where T : Component
        {
            return components.OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        /// <summary>The object's own components first, then its children's, depth first.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
        {
            return Subtree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        /// <summary>Calls the method, public or not, on each script of the object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A method that no script has is silently skipped, while Unity logs an error by
            // default.
            foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
                EngineHost.Call(script, methodName, value);
        }

        internal IEnumerable<GameObject> Subtree()
        {
            return new[] { this }.Concat(children.ToArray().SelectMany(c => c.Subtree()));
        }

        internal void SetParent(GameObject newParent)
        {
            if (parent != null)
                parent.children.Remove(this);
            parent = newParent;
            if (newParent != null)
                newParent.children.Add(this);
            EngineHost.Sync(this);
        }

        internal GameObject Clone(GameObject newParent)
        {
            GameObject copy = new GameObject(name) { tag = tag, active = active };
            copy.components.Clear();
            foreach (Component c in components)
            {
                Component k = c.Copy();
                k.gameObject = copy;
                copy.components.Add(k);
            }
            copy.SetParent(newParent);
            foreach (GameObject child in children)
                child.Clone(copy);
            return copy;
        }

        internal void Remove()
        {
            GameObject[] all = Subtree().ToArray();
            foreach (GameObject g in all)
                g.destroyed = true;
            EngineHost.Sync(this);
            foreach (GameObject g in all)
            {
                g.components.ForEach(c => c.destroyed = true);
                EngineHost.objects.Remove(g);
            }
            if (parent != null)
                parent.children.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
        {
            return gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        internal Component Copy()
        {
            return (Component)MemberwiseClone();
        }

        /// <summary>What the component shows on the screen, or null.</summary>
        internal virtual string Show()
        {
            return null;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field, so changing it calls neither OnEnable nor OnDisable, unlike Unity's
        /// property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;

        public void Invoke(string methodName, float time)
        {
            InvokeRepeating(methodName, time, 0f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            EngineHost.invokes.Add(new EngineHost.Pending { script = this, method = methodName, due = EngineHost.time + time, rate = repeatRate });
        }

        public void CancelInvoke(string methodName)
        {
            EngineHost.invokes.RemoveAll(p => ReferenceEquals(p.script, this) && p.method == methodName);
        }

        /// <summary>Runs at once up to the first yield, then on from the next frame.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                EngineHost.routines.Add((this, routine, EngineHost.frame));
        }
    }

    public class Transform : Component
    {
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return gameObject.parent?.transform; } }

        public void SetParent(Transform newParent)
        {
            gameObject.SetParent(newParent?.gameObject);
        }
    }

    public class RectTransform : Transform
    {
    }
}
