// Stand-in for the Unity engine: 2D bodies, box colliders, triggers, raycasts and layers.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    /// <summary>
    /// Bodies here only move by their velocity: no gravity acts and solid colliders do not stop
    /// them, unlike Unity's dynamic bodies.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;

        public void AddForce(Vector2 force, ForceMode2D mode) =>
            velocity += force / mass * (mode == ForceMode2D.Impulse ? 1f : Time.deltaTime);
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        /// <summary>
        /// The box stays axis-aligned and ignores the object's turn, unlike Unity, where a box
        /// collider turns with its transform.
        /// </summary>
        internal Vector2 min => (Vector2)transform.position + offset + size * -0.5f;
        internal Vector2 max => (Vector2)transform.position + offset + size * 0.5f;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>The nearest collider on a layer of the mask; a ray that starts inside a box hits it at 0.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var d = direction.normalized;
            var hit = new RaycastHit2D { distance = float.MaxValue };
            foreach (var box in Colliders())
            {
                if ((layerMask & (1 << box.gameObject.layer)) == 0) continue;
                float near = 0f, far = distance;
                if (Slab(origin.x, d.x, box.min.x, box.max.x, ref near, ref far)
                    && Slab(origin.y, d.y, box.min.y, box.max.y, ref near, ref far)
                    && near < hit.distance)
                    hit = new RaycastHit2D { collider = box, distance = near };
            }
            return hit.collider is null ? new RaycastHit2D() : hit;
        }

        static bool Slab(float origin, float d, float min, float max, ref float near, ref float far)
        {
            if (MathF.Abs(d) < 1e-6f) return origin >= min && origin <= max;
            float a = (min - origin) / d, b = (max - origin) / d;
            near = MathF.Max(near, MathF.Min(a, b));
            far = MathF.Min(far, MathF.Max(a, b));
            return near <= far;
        }

        static List<BoxCollider2D> Colliders() => Engine.ActiveComponents<BoxCollider2D>().FindAll(c => c.enabled);

        /// <summary>Moves bodies by their velocity, then sends trigger enter and exit to both sides.</summary>
        internal static void Step(float dt)
        {
            foreach (var body in Engine.ActiveComponents<Rigidbody2D>())
                body.transform.position += (Vector3)(body.velocity * dt);

            var colliders = Colliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            foreach (var trigger in colliders)
                foreach (var other in colliders)
                    if (trigger.isTrigger && other.gameObject != trigger.gameObject
                        && (other.GetComponent<Rigidbody2D>() != null || trigger.GetComponent<Rigidbody2D>() != null)
                        && trigger.min.x < other.max.x && other.min.x < trigger.max.x
                        && trigger.min.y < other.max.y && other.min.y < trigger.max.y)
                        now.Add((trigger, other));
            foreach (var pair in now)
                if (!touching.Contains(pair)) Tell(pair, "OnTriggerEnter2D");
            foreach (var pair in touching)
                if (!now.Contains(pair)) Tell(pair, "OnTriggerExit2D");
            touching = now;
        }

        static void Tell((Collider2D trigger, Collider2D other) pair, string message)
        {
            Engine.SendToObject(pair.trigger, message, pair.other);
            Engine.SendToObject(pair.other, message, pair.trigger);
        }

        internal static void Forget() => touching.Clear();
    }

    public static class LayerMask
    {
        static readonly List<string> layers = ReadLayers();

        /// <summary>Reads the "layers:" list of ProjectSettings/TagManager.asset.</summary>
        static List<string> ReadLayers()
        {
            var names = new List<string>();
            using var reader = new StreamReader(typeof(LayerMask).Assembly.GetManifestResourceStream("TagManager.asset"));
            bool inLayers = false;
            for (string line; (line = reader.ReadLine()) != null;)
            {
                var text = line.Trim();
                if (inLayers && text.StartsWith("-")) names.Add(text.Substring(1).Trim());
                else inLayers = text == "layers:";
            }
            return names;
        }

        public static int NameToLayer(string layerName) => layerName == "" ? -1 : layers.IndexOf(layerName);

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (var layerName in layerNames)
                if (NameToLayer(layerName) >= 0) mask |= 1 << NameToLayer(layerName);
            return mask;
        }
    }
}
