// Stand-in for the Unity engine's physics: bodies and colliders hold their values; nothing is simulated.
// Contacts are reported by the host (EngineHost.Contact), as the physics engine would report them.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public void AddForce(Vector2 force) { velocity += force; }
        public void MovePosition(Vector2 position) { transform.position = new Vector3(position.x, position.y, transform.position.z); }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class PolygonCollider2D : Collider2D { }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Transform transform { get { return collider.transform; } }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Collision2D(Collider2D collider) { this.collider = collider; }
    }

    public struct Ray2D { }
    public struct RaycastHit2D { }

    public class Collider : Behaviour { }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public static class Physics
    {
        // There are no 3D colliders in this game's scenes, so a ray hits nothing.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            return false;
        }
    }

    public static class Physics2D
    {
        // The enabled colliders of active objects whose position lies within the circle.
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
        {
            List<Collider2D> found = new List<Collider2D>();
            foreach (GameObject go in EngineHost.SceneObjects())
                if (go.activeInHierarchy)
                    foreach (Collider2D c in go.GetComponents<Collider2D>())
                        if (c.enabled && Vector2.Distance(go.transform.position, point) <= radius) found.Add(c);
            return found.ToArray();
        }
    }
}
