// Stand-in for the Unity engine's 2D physics: axis-aligned box colliders, the rigidbody's
// constraints, layer masks and ray/line casts. No forces or collisions are simulated; Engine
// sends the trigger messages of overlapping boxes each frame.
using System;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;

        internal abstract Vector2 min { get; }
        internal abstract Vector2 max { get; }

        internal bool Overlaps(Collider2D other) =>
            min.x < other.max.x && other.min.x < max.x && min.y < other.max.y && other.min.y < max.y;

        /// <summary>Where the segment from a to b first meets the box, as a fraction of the segment.</summary>
        internal bool Meets(Vector2 a, Vector2 b, out float at)
        {
            float enter = 0, leave = 1;
            for (int axis = 0; axis < 2; axis++)
            {
                float from = a[axis], delta = b[axis] - from;
                if (delta == 0)
                {
                    if (from < min[axis] || from > max[axis]) leave = -1;
                    continue;
                }
                float t1 = (min[axis] - from) / delta, t2 = (max[axis] - from) / delta;
                enter = Math.Max(enter, Math.Min(t1, t2));
                leave = Math.Min(leave, Math.Max(t1, t2));
            }
            at = enter;
            return enter <= leave;
        }
    }

    /// <summary>An axis-aligned box at the object's position.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        internal override Vector2 min => (Vector2)transform.position + offset - size / 2;
        internal override Vector2 max => (Vector2)transform.position + offset + size / 2;
    }

    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezePositionX = 1,
        FreezeRotation = 4,
    }

    public class Rigidbody2D : Component
    {
        public RigidbodyConstraints2D constraints;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public struct RaycastHit2D
    {
        public Vector2 point;
        public Collider2D collider;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) =>
            Linecast(origin, origin + direction.normalized * distance, layerMask);

        /// <summary>The nearest box on the mask's layers that the segment meets.</summary>
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            var hit = new RaycastHit2D();
            float nearest = float.MaxValue;
            foreach (var box in Engine.Colliders())
                if ((layerMask & 1 << box.gameObject.layer) != 0 && box.Meets(start, end, out float at) && at < nearest)
                {
                    nearest = at;
                    hit = new RaycastHit2D { point = start + (end - start) * at, collider = box };
                }
            return hit;
        }
    }
}
