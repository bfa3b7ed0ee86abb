// Stand-in for UnityEngine.GameObject: name, tag, active state, components and the world's Find.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool dontDestroyOnLoad;
        bool active = true;

        public Transform transform { get; private set; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name = "New Game Object", params Type[] components)
        {
            this.name = name;
            transform = (Transform)AddComponent(Array.IndexOf(components, typeof(RectTransform)) >= 0 ? typeof(RectTransform) : typeof(Transform));
            foreach (var type in components)
                if (!typeof(Transform).IsAssignableFrom(type))
                    AddComponent(type);
            Engine.objects.Add(this);
        }

        GameObject(Transform transform) { this.transform = transform; }

        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);

        public static GameObject Find(string name) => Engine.Find(go => go.name == name);

        internal GameObject CloneTree(Dictionary<Object, Object> map)
        {
            var copy = new GameObject((Transform)null) { name = name, tag = tag, active = active };
            map[this] = copy;
            Engine.objects.Add(copy);
            foreach (var c in components)
            {
                var clone = c.Copy();
                map[c] = clone;
                copy.components.Add(clone);
            }
            copy.transform = (Transform)map[transform];
            foreach (var child in transform.children)
                child.gameObject.CloneTree(map);
            return copy;
        }

        internal void DestroyTree()
        {
            if (destroyed)
                return;
            foreach (var child in transform.children.ToArray())
                child.gameObject.DestroyTree();
            transform.parent?.children.Remove(transform);
            destroyed = true;
            foreach (var c in components)
                c.destroyed = true;
            Engine.objects.Remove(this);
        }
    }
}
