// Stand-in for the Unity engine, not Unity: plain physics. Colliders are boxes along the world axes
// on their GameObject's layer; casts sweep a box against them; contacts are the host's to send.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }
        internal virtual Vector3 centre { get { return Vector3.zero; } }
        internal virtual Vector3 half { get { return Vector3.one / 2; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        /// <summary>
        /// In this stub the box sits at the transform's position with no rotation or scale, whereas
        /// in Unity a BoxCollider's center and size turn and scale with its transform.
        /// </summary>
        internal override Vector3 centre { get { return center; } }
        internal override Vector3 half { get { return size / 2; } }
    }

    public enum CollisionFlags
    {
        None = 0, Sides = 1, Above = 2, Below = 4
    }

    public class ControllerColliderHit
    {
        public Collider collider;
        public Vector3 point;
    }

    public class CharacterController : Collider
    {
        public float radius = .5f, height = 2;
        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }
        internal override Vector3 half { get { return new Vector3(radius, height / 2, radius); } }

        /// <summary>Moves freely, but stops on the top face of a box that the bottom passes through.</summary>
        public CollisionFlags Move(Vector3 motion)
        {
            Vector3 from = transform.position, to = from + motion;
            float bottom = from.y - height / 2, newBottom = bottom + motion.y, top = float.NegativeInfinity;
            Collider ground = null;
            foreach (Collider c in Physics.colliders(Physics.AllLayers).Where(c => c != this))
            {
                Vector3 min = c.transform.position + c.centre - c.half, max = c.transform.position + c.centre + c.half;
                bool over = to.x + radius > min.x && to.x - radius < max.x && to.z + radius > min.z && to.z - radius < max.z;
                if (over && max.y <= bottom + .01f && max.y >= newBottom && max.y > top)
                {
                    top = max.y;
                    ground = c;
                }
            }
            isGrounded = ground != null;
            if (isGrounded)
                to.y += top - newBottom;
            transform.position = to;
            velocity = (to - from) / Time.fixedDeltaTime;
            if (isGrounded)
                SendMessage("OnControllerColliderHit", new ControllerColliderHit { collider = ground, point = to + Vector3.down * (height / 2) });
            return isGrounded ? CollisionFlags.Below : CollisionFlags.None;
        }
    }

    public enum ForceMode
    {
        Force, Impulse
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            velocity += mode == ForceMode.Impulse ? force : force * Time.fixedDeltaTime;
        }

        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
        {
            // The position is ignored in this stub, so only the velocity changes, whereas in Unity
            // a force away from the centre of mass also adds torque and sets the body spinning.
            AddForce(force, mode);
        }

        internal void step()
        {
            if (isKinematic || destroyed)
                return;
            velocity += Physics.gravity * Time.fixedDeltaTime;
            transform.position += velocity * Time.fixedDeltaTime;
        }
    }

    public enum QueryTriggerInteraction
    {
        UseGlobal, Ignore, Collide
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
    }

    public static class Physics
    {
        public const int AllLayers = -1;
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        internal static IEnumerable<Collider> colliders(int layerMask)
        {
            return Host.objects.Where(g => g.activeInHierarchy && (layerMask & 1 << g.layer) != 0)
                .SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed);
        }

        /// <summary>Every collider that a box of these half extents meets on its way, nearest first.</summary>
        static List<RaycastHit> cast(Vector3 origin, Vector3 halfExtents, Vector3 direction, float maxDistance, int layerMask)
        {
            Vector3 d = direction.normalized;
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in colliders(layerMask))
            {
                Vector3 min = c.transform.position + c.centre - c.half, max = c.transform.position + c.centre + c.half;
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                Vector3 normal = Vector3.zero;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    float lo = min[i] - halfExtents[i], hi = max[i] + halfExtents[i];
                    if (Mathf.Abs(d[i]) < 1e-9f)
                    {
                        miss = origin[i] <= lo || origin[i] >= hi;
                        continue;
                    }
                    float t1 = (lo - origin[i]) / d[i], t2 = (hi - origin[i]) / d[i];
                    if (t1 > t2)
                    {
                        float s = t1;
                        t1 = t2;
                        t2 = s;
                    }
                    if (t1 > near)
                    {
                        near = t1;
                        normal = Vector3.zero;
                        normal[i] = d[i] > 0 ? -1 : 1;
                    }
                    far = far < t2 ? far : t2;
                }
                // A cast that starts inside a collider does not hit it.
                if (miss || near > far || near < 0 || near > maxDistance)
                    continue;
                Vector3 p = origin + d * near;
                for (int i = 0; i < 3; i++)
                    p[i] = Mathf.Clamp(p[i], min[i], max[i]);
                hits.Add(new RaycastHit { point = p, normal = normal, distance = near, collider = c });
            }
            return hits.OrderBy(h => h.distance).ToList();
        }

        static bool first(List<RaycastHit> hits, out RaycastHit hit)
        {
            hit = hits.FirstOrDefault();
            return hits.Count > 0;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return first(cast(ray.origin, Vector3.zero, ray.direction, maxDistance, layerMask), out hitInfo);
        }

        public static RaycastHit[] BoxCastAll(Vector3 center, Vector3 halfExtents, Vector3 direction, Quaternion orientation, float maxDistance, int layerMask)
        {
            // orientation is ignored here and in BoxCast below, so the box stays aligned with the
            // world axes, whereas Unity turns the box by it before the sweep.
            return cast(center, halfExtents, direction, maxDistance, layerMask).ToArray();
        }

        public static bool BoxCast(Vector3 center, Vector3 halfExtents, Vector3 direction, out RaycastHit hitInfo, Quaternion orientation, float maxDistance, int layerMask)
        {
            return first(cast(center, halfExtents, direction, maxDistance, layerMask), out hitInfo);
        }

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            // In this stub the sphere is swept as a cube with half extents equal to radius, so
            // near its corners it hits colliders that Unity's true sphere would pass.
            return first(cast(origin, Vector3.one * radius, direction, maxDistance, layerMask), out hitInfo);
        }
    }
}
