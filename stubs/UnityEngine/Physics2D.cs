// A plain stand-in for the Unity engine: box colliders, layer masks and a ray cast against the boxes.
using System;

namespace UnityEngine
{
    public class Collider2D : Component
    {
    }

    /// <summary>An axis-aligned box of this size, centred on its object's position.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;

        internal bool Overlaps(BoxCollider2D other)
        {
            Vector3 d = transform.position - other.transform.position;
            return Math.Abs(d.x) < (size.x + other.size.x) / 2 && Math.Abs(d.y) < (size.y + other.size.y) / 2;
        }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        /// <summary>The nearest box, on a layer in the mask, that the ray meets within the distance.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            RaycastHit2D nearest = new RaycastHit2D { distance = float.PositiveInfinity };
            foreach (GameObject o in Engine.objects)
            {
                BoxCollider2D box = o.GetComponent<BoxCollider2D>();
                if (box == null || (layerMask & (1 << o.layer)) == 0)
                {
                    continue;
                }

                // Slab test: the ray's entry and exit along each axis, clipped to [0, distance].
                Vector3 c = o.transform.position;
                float enter = 0, exit = distance;
                if (!Clip(origin.x, direction.x, c.x, box.size.x, ref enter, ref exit)
                    || !Clip(origin.y, direction.y, c.y, box.size.y, ref enter, ref exit))
                {
                    continue;
                }
                if (enter < nearest.distance)
                {
                    nearest = new RaycastHit2D { collider = box, distance = enter };
                }
            }
            return nearest;
        }

        private static bool Clip(float origin, float direction, float centre, float size, ref float enter, ref float exit)
        {
            float low = centre - size / 2, high = centre + size / 2;
            if (direction == 0)
            {
                return origin >= low && origin <= high;
            }
            float t1 = (low - origin) / direction, t2 = (high - origin) / direction;
            enter = Math.Max(enter, Math.Min(t1, t2));
            exit = Math.Min(exit, Math.Max(t1, t2));
            return enter <= exit;
        }
    }
}
