// Stand-in for UnityEngine's 2D physics: a raycast at a point hits the last made enabled
// BoxCollider2D of an active object whose box holds the point.
namespace UnityEngine
{
    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        public Vector2 offset;

        internal bool Contains(Vector2 point)
        {
            var centre = (Vector2)transform.position + offset;
            return Mathf.Abs(point.x - centre.x) <= size.x / 2 && Mathf.Abs(point.y - centre.y) <= size.y / 2;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            var hit = new RaycastHit2D();
            foreach (var go in Engine.objects)
                if (go.activeInHierarchy && go.GetComponent<BoxCollider2D>() is BoxCollider2D box && box.enabled && box.Contains(origin))
                    hit.collider = box;
            return hit;
        }
    }
}
