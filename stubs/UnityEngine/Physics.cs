// A plain stand-in for the Unity engine: box colliders, their overlaps and raycasts, and the camera's rays.
// No physics beyond that: nothing falls, pushes or bounces.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public class Collision
    {
        public Collider collider;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    // A box of one unit, scaled by its transform.
    public class BoxCollider : Collider
    {
    }

    public class Camera : Behaviour
    {
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(camera => camera.enabled && camera.CompareTag("MainCamera"));

        // A perspective view 60 degrees high on a screen of 1920x1080.
        public Ray ScreenPointToRay(Vector3 pos)
        {
            float height = MathF.Tan(MathF.PI / 6);
            Vector3 view = new Vector3((2 * pos.x / 1920 - 1) * height * 1920 / 1080, (2 * pos.y / 1080 - 1) * height, 1);
            return new Ray(transform.position, transform.rotation * view);
        }
    }

    public static class Physics
    {
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        // The nearest box collider on the mask's layers that the ray meets.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            // Every enabled collider, of any type, is tested here as a unit box under its
            // transform, and a ray that starts inside a box hits it at distance 0, unlike Unity,
            // which does not report colliders that the ray starts inside.
            foreach (Collider collider in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                Transform box = collider.transform;
                Quaternion back = Quaternion.Inverse(box.rotation);
                Vector3 origin = Vector3.Scale(back * (ray.origin - box.position), box.lossyScale.inverse);
                Vector3 direction = Vector3.Scale(back * ray.direction, box.lossyScale.inverse);
                float near = 0, far = maxDistance;
                for (int axis = 0; axis < 3; axis++)
                {
                    float first = (-0.5f - origin[axis]) / direction[axis], second = (0.5f - origin[axis]) / direction[axis];
                    near = Math.Max(near, Math.Min(first, second));
                    far = Math.Min(far, Math.Max(first, second));
                }
                if (near <= far)
                {
                    maxDistance = near;
                    hitInfo = new RaycastHit { point = ray.origin + ray.direction * near, collider = collider };
                }
            }
            return hitInfo.collider != null;
        }

        // Sends the trigger messages where one of a pair is a trigger, else the collision messages, to both objects.
        internal static void Step()
        {
            Collider[] colliders = Colliders().ToArray();
            Vector3[] centres = colliders.Select(collider => collider.transform.position).ToArray();
            Vector3[] reaches = colliders.Select(collider => Reach(collider.transform)).ToArray();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    // Pairs are compared by the axis-aligned bounds of their rotated boxes, so
                    // turned boxes can count as overlapping where Unity, which tests their real
                    // shapes, finds them apart; no Rigidbody is needed here, unlike Unity.
                    if (Overlap(centres[i] - centres[j], reaches[i] + reaches[j]))
                    {
                        now.Add((colliders[i], colliders[j]));
                    }
                }
            }
            foreach ((Collider, Collider) pair in now)
            {
                Send(pair, touching.Contains(pair) ? "Stay" : "Enter");
            }
            foreach ((Collider, Collider) pair in touching.Except(now))
            {
                Send(pair, "Exit");
            }
            touching = now;
        }

        private static IEnumerable<Collider> Colliders()
        {
            return Object.FindObjectsOfType<Collider>().Where(collider => collider.enabled);
        }

        // Two boxes whose centres are that far apart and that reach that far together; faces that only touch don't count.
        private static bool Overlap(Vector3 distance, Vector3 reach)
        {
            for (int axis = 0; axis < 3; axis++)
            {
                if (Math.Abs(distance[axis]) >= reach[axis] - 1E-04f)
                {
                    return false;
                }
            }
            return true;
        }

        // Half the size of the box's bounds along the world's axes.
        private static Vector3 Reach(Transform box)
        {
            Vector3 half = box.lossyScale / 2, reach = Vector3.zero;
            foreach (Vector3 side in new[] { new Vector3(half.x, 0, 0), new Vector3(0, half.y, 0), new Vector3(0, 0, half.z) })
            {
                Vector3 turned = box.rotation * side;
                reach += new Vector3(Math.Abs(turned.x), Math.Abs(turned.y), Math.Abs(turned.z));
            }
            return reach;
        }

        private static void Send((Collider a, Collider b) pair, string phase)
        {
            bool trigger = pair.a.isTrigger || pair.b.isTrigger;
            // Unity sends OnCollisionStay on each physics step while two colliders touch; this
            // stub drops it.
            if (!trigger && phase == "Stay")
            {
                return;
            }
            foreach ((Collider self, Collider other) in new[] { (pair.a, pair.b), (pair.b, pair.a) })
            {
                if (!self.gameObject.destroyed)
                {
                    self.gameObject.SendMessage((trigger ? "OnTrigger" : "OnCollision") + phase, trigger ? other : new Collision { collider = other });
                }
            }
        }
    }
}
