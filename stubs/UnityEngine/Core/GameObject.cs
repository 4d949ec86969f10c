// Stand-in for the Unity engine (not the real engine): GameObject with its components and active state.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool keepOnLoad;
        internal bool blank;   // made by the scene builder in place of a scene/prefab object (or cloned from one)
        RectTransform ownTransform;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            ownTransform = new RectTransform();
            ownTransform.owner = this;
            components.Add(ownTransform);
            Engine.Register(this);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components) AddComponent(t);
        }

        /// <summary>Every object carries a RectTransform (the stand-in treats every object as a UI object).</summary>
        public Transform transform { get { return ownTransform; } }

        public GameObject gameObject { get { return this; } }

        /// <summary>
        /// Any int is stored here, while Unity accepts only 0 to 31 and logs an error for other
        /// values.
        /// </summary>
        public int layer { get; set; }

        /// <summary>
        /// Any string can be set here, while Unity throws when the tag is not defined in the
        /// project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public bool CompareTag(string t) { return tag == t; }

        public bool activeSelf { get { return activeSelfFlag; } }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed) return false;
                for (Transform t = ownTransform; t != null; t = t.parentTransform)
                    if (!t.owner.activeSelfFlag) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (destroyed || activeSelfFlag == value) return;
            bool parentActive = ownTransform.parentTransform == null || ownTransform.parentTransform.owner.activeInHierarchy;
            if (!parentActive) { activeSelfFlag = value; return; }
            if (value)
            {
                activeSelfFlag = true;
                Engine.ActivateHierarchy(this);
            }
            else
            {
                Engine.DeactivateHierarchy(this);
                activeSelfFlag = false;
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform) || componentType == typeof(RectTransform)) return ownTransform;
            Component c = AddComponentQuiet(componentType);
            if (c is MonoBehaviour mb) Engine.Wake(mb);
            else if (c is Behaviour b) Engine.Wake(b);
            return c;
        }

        /// <summary>Adds without the Awake/OnEnable calls (scene building and cloning call them later).</summary>
        internal Component AddComponentQuiet(Type componentType)
        {
            if (componentType.IsAbstract) throw new ArgumentException("Cannot add abstract component " + componentType.Name);
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.owner = this;
            components.Add(c);
            Engine.RegisterComponent(c);
            return c;
        }

        /// <summary>
        /// On a blank object (one the scene builder made in place of a scene or prefab object, or a clone of one) a
        /// missing concrete component is added and filled as the scene would have had it: the stand-in cannot know a
        /// prefab's components, so the first code that asks for one defines it.
        /// </summary>
        public T GetComponent<T>()
        {
            T found = FindComponent<T>();
            if (found == null && blank && !destroyed && SceneBuilder.CanAddToBlank(typeof(T)))
                return (T)(object)SceneBuilder.AddToBlank(this, typeof(T));
            return found;
        }

        internal T FindComponent<T>()
        {
            foreach (Component c in components)
                if (!c.destroyed && c is T t) return t;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            if (blank && !destroyed && SceneBuilder.CanAddToBlank(type)) return SceneBuilder.AddToBlank(this, type);
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in components)
                if (!c.destroyed && c.GetType().Name == type) return c;
            return null;
        }

        public bool TryGetComponent<T>(out T component)
        {
            component = FindComponent<T>();
            return component != null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components)
                if (!c.destroyed && c is T t) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (go.destroyed || (!includeInactive && !go.activeInHierarchy)) return;
            foreach (Component c in go.components)
                if (!c.destroyed && c is T t) list.Add(t);
            foreach (Transform child in go.transform.children.ToArray())
                Collect(child.owner, includeInactive, list);
        }

        /// <summary>
        /// Every ancestor is searched whatever its active state, while Unity's parameterless
        /// overload skips inactive objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = ownTransform; t != null; t = t.parentTransform)
            {
                T c = t.owner.FindComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public void SendMessage(string methodName) { foreach (Component c in components.ToArray()) if (c is MonoBehaviour mb) Engine.CallByName(mb, methodName, false); }

        /// <summary>
        /// Only the object's own name is matched; Unity treats a name containing '/' as a path
        /// through the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.LiveObjects())
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        /// <summary>
        /// Always the active scene here, while Unity returns the scene the object belongs to.
        /// </summary>
        public Scene scene { get { return SceneManager.GetActiveScene(); } }
    }
}
