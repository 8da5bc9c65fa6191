// Stand-in for the Unity engine (not Unity's code): 2D physics with axis-aligned boxes only.
// Gravity, forces and drag move the bodies; landing on a solid box is the only collision response;
// contacts send their messages; rain particles hit everything with a collider.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public struct ContactFilter2D
    {
    }

    public class Collision2D
    {
        public Collider2D collider;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public float gravityScale = 1;
        public float drag;
        public float angularVelocity;
        public float angularDrag = 0.05f;

        internal Vector2 force;
        internal float torque;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse)
            {
                velocity += force * (1 / mass);
            }
            else
            {
                this.force += force;
            }
        }

        /// <summary>Also turns the body, by the torque about its centre.</summary>
        public void AddForceAtPosition(Vector2 force, Vector2 position)
        {
            AddForce(force);
            Vector2 arm = position - (Vector2)transform.position;
            torque += arm.x * force.y - arm.y * force.x;
        }

        /// <summary>The moment of inertia of its box (of a unit box without one).</summary>
        internal float Inertia
        {
            get
            {
                Vector2 size = GetComponent<BoxCollider2D>()?.size ?? new Vector2(1, 1);
                return mass * (size.x * size.x + size.y * size.y) / 12;
            }
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;

        public abstract Bounds bounds { get; }

        /// <summary>The Rigidbody2D on this object or on its nearest parent that has one.</summary>
        internal Rigidbody2D Body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D body = t.GetComponent<Rigidbody2D>();
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }

        public bool OverlapPoint(Vector2 point)
        {
            Bounds box = bounds;
            return point.x >= box.min.x && point.x <= box.max.x && point.y >= box.min.y && point.y <= box.max.y;
        }

        /// <summary>Fills results with the other colliders that overlap or touch this one.</summary>
        public int OverlapCollider(ContactFilter2D contactFilter, Collider2D[] results)
        {
            int count = 0;
            foreach (Collider2D other in Physics2D.Colliders())
            {
                if (other != this && count < results.Length && Physics2D.Touch(bounds, other.bounds))
                {
                    results[count++] = other;
                }
            }
            return count;
        }

        public bool IsTouching(Collider2D collider) => collider != null && Physics2D.Touch(bounds, collider.bounds);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        /// <summary>Rotation is ignored: the box stays axis-aligned.</summary>
        public override Bounds bounds => new Bounds(transform.position + (Vector3)offset, size);
    }

    /// <summary>Pulls the connected body's anchor toward the joint's own position, as a damped spring.</summary>
    public class SpringJoint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
        public Vector2 connectedAnchor;
        public float frequency = 1;
        public float dampingRatio = 0.5f;

        internal void Pull()
        {
            if (connectedBody == null)
            {
                return;
            }
            Vector2 anchor = connectedBody.transform.TransformPoint(connectedAnchor);
            float omega = 2 * (float)Math.PI * frequency;
            Vector2 stretch = (Vector2)transform.position - anchor;
            Vector2 pull = stretch * (connectedBody.mass * omega * omega) - connectedBody.velocity * (2 * connectedBody.mass * dampingRatio * omega);
            connectedBody.AddForceAtPosition(pull, anchor);
        }
    }

    /// <summary>Keeps its fields; moves nothing.</summary>
    public class FixedJoint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
        public Vector2 connectedAnchor;
        public bool autoConfigureConnectedAnchor = true;
    }

    internal static class Physics2D
    {
        const float Epsilon = 1e-4f;
        static readonly Vector2 gravity = new Vector2(0, -9.81f);

        /// <summary>Collider pairs that touched in the last frame.</summary>
        internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static IEnumerable<Collider2D> Colliders() => Object.FindObjectsOfType<Collider2D>();

        /// <summary>Whether two boxes overlap or touch.</summary>
        internal static bool Touch(Bounds a, Bounds b)
        {
            return a.min.x <= b.max.x + Epsilon && b.min.x <= a.max.x + Epsilon && a.min.y <= b.max.y + Epsilon && b.min.y <= a.max.y + Epsilon;
        }

        internal static void Step()
        {
            foreach (SpringJoint2D spring in Object.FindObjectsOfType<SpringJoint2D>())
            {
                spring.Pull();
            }
            // Each solid with its body, found once a step.
            List<(Collider2D collider, Rigidbody2D body)> solids = Colliders().Where(collider => !collider.isTrigger).Select(collider => (collider, collider.Body)).ToList();
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>().OrderBy(body => body.transform.position.y))
            {
                Move(body, solids);
            }
            Contacts();
            foreach (ParticleSystem rain in Object.FindObjectsOfType<ParticleSystem>().Where(rain => rain.enableEmission && !rain.isPaused))
            {
                foreach (GameObject target in Colliders().Select(collider => collider.gameObject).Distinct().ToList())
                {
                    Engine.Send(target, "OnParticleCollision", rain.gameObject);
                }
            }
        }

        /// <summary>
        /// Moves the body by the velocity it has, then changes the velocity by gravity, forces and
        /// drag. A body moving down that would pass into a solid box below it stops on its top.
        /// </summary>
        static void Move(Rigidbody2D body, List<(Collider2D collider, Rigidbody2D body)> solids)
        {
            float dt = Time.deltaTime;
            Vector2 step = body.velocity * dt;
            body.transform.Rotate(new Vector3(0, 0, body.angularVelocity * dt));
            body.velocity = (body.velocity + (gravity * body.gravityScale + body.force * (1 / body.mass)) * dt) * (1 / (1 + body.drag * dt));
            body.angularVelocity = (body.angularVelocity + body.torque / body.Inertia * dt * 180 / (float)Math.PI) / (1 + body.angularDrag * dt);
            body.force = Vector2.zero;
            body.torque = 0;
            body.transform.position += new Vector3(step.x, 0);

            List<Bounds> own = solids.Where(solid => solid.body == body).Select(solid => solid.collider.bounds).ToList();
            if (body.velocity.y < 0 && step.y <= 0 && own.Count > 0)
            {
                float bottom = own.Min(box => box.min.y);
                float ground = float.NegativeInfinity;
                foreach ((Collider2D solid, Rigidbody2D _) in solids.Where(solid => solid.body != body))
                {
                    Bounds box = solid.bounds;
                    bool under = own.Any(mine => mine.min.x < box.max.x - Epsilon && box.min.x < mine.max.x - Epsilon);
                    if (under && box.max.y <= bottom + Epsilon && box.max.y >= bottom + step.y - Epsilon)
                    {
                        ground = Math.Max(ground, box.max.y);
                    }
                }
                if (ground > float.NegativeInfinity)
                {
                    step.y = ground - bottom;
                    body.velocity = new Vector2(body.velocity.x, 0);
                }
            }
            body.transform.position += new Vector3(0, step.y);
        }

        /// <summary>
        /// Pairs on different objects, with a Rigidbody2D on at least one side and not the same one
        /// on both, that overlap or touch: triggers enter, stay and exit; solids enter.
        /// </summary>
        static void Contacts()
        {
            List<Collider2D> colliders = Colliders().ToList();
            List<Bounds> boxes = colliders.Select(collider => collider.bounds).ToList();
            List<Rigidbody2D> bodies = colliders.Select(collider => collider.Body).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    // Equal bodies are either one body, or none on both sides.
                    if (a.gameObject == b.gameObject || bodies[i] == bodies[j] || !Touch(boxes[i], boxes[j]))
                    {
                        continue;
                    }
                    now.Add((a, b));
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!touching.Contains((a, b)))
                    {
                        Both(a, b, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D");
                    }
                    else if (trigger)
                    {
                        Both(a, b, "OnTriggerStay2D");
                    }
                }
            }
            foreach ((Collider2D a, Collider2D b) in touching.Where(pair => !now.Contains(pair)))
            {
                if ((a.isTrigger || b.isTrigger) && a != null && b != null)
                {
                    Both(a, b, "OnTriggerExit2D");
                }
            }
            touching = now;
        }

        static void Both(Collider2D a, Collider2D b, string message)
        {
            bool collision = message == "OnCollisionEnter2D";
            Engine.Send(a.gameObject, message, collision ? new Collision2D { collider = b } : b);
            Engine.Send(b.gameObject, message, collision ? new Collision2D { collider = a } : a);
        }
    }
}
