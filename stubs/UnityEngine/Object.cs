// Stand-in for UnityEngine.Object: a destroyed object compares equal to null and is false in a
// condition; Instantiate clones a GameObject with its children and components, pointing the
// references inside the original at the clone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string _name;

        public virtual string name { get => _name; set => _name = value; }

        static Object Alive(Object o) => o is null || o.destroyed ? null : o;

        public static bool operator ==(Object a, Object b) => ReferenceEquals(Alive(a), Alive(b));
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o) is not null;
        public override bool Equals(object other) => other is Object o ? this == o : other is null && !this;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name;

        /// <summary>
        /// Destruction takes effect at once here, unlike Unity, which destroys the object after the
        /// current Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
                go.DestroyTree();
            else if (obj is Component c && !c.destroyed)
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else if (obj is not null)
                obj.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? ((Component)target).gameObject;
            go.dontDestroyOnLoad = true;
        }

        public static T Instantiate<T>(T original, Transform parent = null) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = source.CloneTree(map);
            foreach (var pair in map)
                if (pair.Value is Component c)
                {
                    // References in every instance field, serialized or not, are remapped here,
                    // while Unity copies only serialized fields into a clone.
                    for (var t = c.GetType(); t != typeof(Object); t = t.BaseType)
                        foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            f.SetValue(c, Remap(f.GetValue(c), map));
                    c.OnCloned();
                }
            copy.name = source.name + "(Clone)";
            copy.transform.parentTransform = null;
            copy.transform.SetParent(parent, false);
            if (parent == null)
                copy.transform.localPosition = source.transform.position;
            return (T)map[original];
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out var mapped) ? mapped : o;
                case UnityEventBase e:
                    return e.CloneWith(target => (Object)Remap(target, map));
                case Array a:
                    var array = (Array)a.Clone();
                    for (int i = 0; i < array.Length; i++)
                        array.SetValue(Remap(array.GetValue(i), map), i);
                    return array;
                case IList list when value.GetType().IsGenericType:
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list)
                        copy.Add(Remap(item, map));
                    return copy;
                default:
                    return value;
            }
        }
    }
}
