// Stands in for UnityEngine.Component and Behaviour: what is attached to a GameObject.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go.tr;

        public override string name
        {
            get { return go.name; }
            set { go.name = value; }
        }

        public T GetComponent<T>()
        {
            return go.GetComponent<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return go.GetComponentInChildren<T>(includeInactive);
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Ignores any enabled flag, unlike Unity, which also requires the Behaviour itself
        /// enabled.
        /// </summary>
        public bool isActiveAndEnabled => go.activeInHierarchy;
    }
}
