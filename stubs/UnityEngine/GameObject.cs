// Stands in for UnityEngine.GameObject: a node of the scene tree holding components; its transform is a RectTransform.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal Transform tr;
        internal bool active = true, inScene;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool scene)
        {
            this.name = name;
            tr = new RectTransform();
            tr.go = this;
            components.Add(tr);
            inScene = scene;
            if (scene)
            {
                Engine.roots.Add(tr);
            }
        }

        public Transform transform => tr;
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (tr.parentT == null || tr.parentT.go.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active != value)
            {
                active = value;
                Engine.Refresh(this);
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return default;
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return default;
            }
            T found = GetComponent<T>();
            for (int i = 0; found == null && i < tr.children.Count; i++)
            {
                found = tr.children[i].go.GetComponentInChildren<T>(includeInactive);
            }
            return found;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.go = this;
            components.Add(c);
            Engine.Refresh(this);
            return c;
        }

        // No tags in the stand-in: a tag names the active scene object of that name.
        public static GameObject FindGameObjectWithTag(string tag)
        {
            // Unity throws for a tag that is not defined; this returns null whenever no active
            // object has that name.
            return Engine.SceneObjects().Find(go => go.activeInHierarchy && go.name == tag);
        }
    }
}
