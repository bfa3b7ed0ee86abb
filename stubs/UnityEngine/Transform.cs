// Stand-in for UnityEngine.Transform and RectTransform. A child's world position is its parent's
// position plus its local position; parent rotation and scale are not applied.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        Vector3 local;
        Vector3 euler;
        public Vector3 localScale = Vector3.one;

        public Transform parent => parentTransform;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            var world = position;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
                position = world;
        }

        public Vector3 localPosition { get => local; set => local = value; }

        public Vector3 position
        {
            get => parentTransform == null ? local : parentTransform.position + local;
            set => local = parentTransform == null ? value : value - parentTransform.position;
        }

        /// <summary>Read back in 0..360, as the engine does.</summary>
        public Vector3 eulerAngles
        {
            get => new Vector3(Wrap(euler.x), Wrap(euler.y), Wrap(euler.z));
            set => euler = value;
        }

        static float Wrap(float angle)
        {
            angle %= 360f;
            return angle < 0 ? angle + 360f : angle;
        }

        /// <summary>
        /// Only a direct child with exactly this name is found, so a path such as "a/b" finds
        /// nothing, unlike Unity, whose Find follows such paths.
        /// </summary>
        public Transform Find(string name) => children.Find(c => c.name == name);
    }

    public class RectTransform : Transform
    {
        public Rect rect { get; set; }
    }
}
