// Stand-in for UnityEngine.Component and Behaviour: a part of a GameObject.
namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component Copy() => (Component)MemberwiseClone();

        /// <summary>Called on a clone made by Instantiate, after its references were remapped.</summary>
        internal virtual void OnCloned() { }

        /// <summary>What `show` prints of this component; null for nothing.</summary>
        internal virtual string Describe() => null;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }
}
