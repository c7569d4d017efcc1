// Stand-in for the Unity engine (no Unity code): plain physics — colliders, rays, overlaps,
// rigidbodies moved each fixed step, contact and trigger messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center = Vector3.zero;
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        internal bool Live => enabled && !destroyed && gameObject.activeInHierarchy;
        // 世界座標での球による近似 (重なり判定用)
        internal virtual float WorldRadius => 0.5f * Max(transform.lossyScale);
        internal Vector3 WorldCenter => transform.TransformPoint(center);
        internal static float Max(Vector3 s) => Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
        internal virtual bool Raycast(Ray ray, float max, out RaycastHit hit) { hit = default; return false; }
        internal virtual bool Overlaps(Vector3 point, float radius) => (WorldCenter - point).magnitude <= WorldRadius + radius;
        public Vector3 ClosestPointOnBounds(Vector3 p) { Vector3 d = p - WorldCenter; return d.magnitude <= WorldRadius ? p : WorldCenter + d.normalized * WorldRadius; }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override float WorldRadius => radius * Max(transform.lossyScale);
        internal override bool Raycast(Ray ray, float max, out RaycastHit hit)
        {
            hit = default;
            Vector3 oc = ray.origin - WorldCenter; float r = WorldRadius;
            float b = Vector3.Dot(oc, ray.direction), c = oc.sqrMagnitude - r * r, disc = b * b - c;
            if (disc < 0) return false;
            float t = -b - Mathf.Sqrt(disc);
            // When the origin lies inside the sphere, the far root gives a hit on the way out;
            // Unity's raycasts miss colliders they start inside.
            if (t < 0) t = -b + Mathf.Sqrt(disc);
            if (t < 0 || t > max) return false;
            hit = new RaycastHit { collider = this, distance = t, point = ray.GetPoint(t), normal = (ray.GetPoint(t) - WorldCenter).normalized };
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override float WorldRadius => 0.5f * Vector3.Scale(size, transform.lossyScale).magnitude;
        internal override bool Raycast(Ray ray, float max, out RaycastHit hit)
        {
            hit = default;
            // 箱の座標系で軸並行の箱と交差を求める
            Vector3 o = transform.InverseTransformPoint(ray.origin) - center;
            Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - center - o;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float h = size[i] / 2;
                if (Math.Abs(d[i]) < 1e-9f) { if (o[i] < -h || o[i] > h) return false; continue; }
                float t1 = (-h - o[i]) / d[i], t2 = (h - o[i]) / d[i];
                tmin = Math.Max(tmin, Math.Min(t1, t2)); tmax = Math.Min(tmax, Math.Max(t1, t2));
            }
            if (tmax < tmin || tmax < 0) return false;
            // An origin inside the box gives a hit at distance 0 here, where Unity misses it; the
            // hit normal also stays zero, unlike Unity, which sets the face normal.
            Vector3 p = transform.TransformPoint(o + d * Math.Max(tmin, 0) + center);
            float dist = (p - ray.origin).magnitude;
            if (dist > max) return false;
            hit = new RaycastHit { collider = this, distance = dist, point = p };
            return true;
        }
        internal override bool Overlaps(Vector3 point, float radius)
        {
            Vector3 l = transform.InverseTransformPoint(point) - center;
            Vector3 q = new Vector3(Mathf.Clamp(l.x, -size.x / 2, size.x / 2), Mathf.Clamp(l.y, -size.y / 2, size.y / 2), Mathf.Clamp(l.z, -size.z / 2, size.z / 2));
            return (transform.TransformPoint(q + center) - point).magnitude <= radius;
        }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
        Mesh MeshNow => sharedMesh ?? GetComponent<MeshFilter>()?.sharedMesh;
        internal override float WorldRadius
        {
            get
            {
                var m = MeshNow; if (m == null) return 0;
                return m.vertices.Select(v => Vector3.Scale(v, transform.lossyScale).magnitude).DefaultIfEmpty(0).Max();
            }
        }
        // 三角形ごとの交差。当たった点の uv を重心座標から求める
        internal override bool Raycast(Ray ray, float max, out RaycastHit hit)
        {
            hit = default;
            var m = MeshNow; if (m == null) return false;
            Vector3[] v = m.vertices.Select(transform.TransformPoint).ToArray();
            int[] tri = m.triangles; Vector2[] uv = m.uv;
            bool found = false;
            for (int i = 0; i + 2 < tri.Length; i += 3)
            {
                Vector3 a = v[tri[i]], e1 = v[tri[i + 1]] - a, e2 = v[tri[i + 2]] - a;
                Vector3 p = Vector3.Cross(ray.direction, e2); float det = Vector3.Dot(e1, p);
                // Only near-parallel triangles are skipped, so back faces are hit too; Unity skips
                // them while Physics.queriesHitBackfaces is false, its default.
                if (Math.Abs(det) < 1e-9f) continue;
                Vector3 s = ray.origin - a;
                float u = Vector3.Dot(s, p) / det; if (u < 0 || u > 1) continue;
                Vector3 q = Vector3.Cross(s, e1);
                float w = Vector3.Dot(ray.direction, q) / det; if (w < 0 || u + w > 1) continue;
                float t = Vector3.Dot(e2, q) / det;
                if (t < 0 || t > max || found && t >= hit.distance) continue;
                Vector2 tc = uv.Length == v.Length ? uv[tri[i]] * (1 - u - w) + uv[tri[i + 1]] * u + uv[tri[i + 2]] * w : Vector2.zero;
                hit = new RaycastHit { collider = this, distance = t, point = ray.GetPoint(t), textureCoord = tc, normal = Vector3.Cross(e1, e2).normalized };
                found = true;
            }
            return found;
        }
    }

    public class CharacterController : Collider
    {
        public float radius = 0.5f, height = 2;
        internal override float WorldRadius => Math.Max(radius, height / 2) * Max(transform.lossyScale);
        /// <summary>動かし、触れたコライダーごとに OnControllerColliderHit を送る</summary>
        public void Move(Vector3 motion)
        {
            // The full motion is applied even through other colliders; Unity's Move stops at them
            // and returns collision flags.
            transform.position += motion;
            foreach (var c in Physics.All().Where(c => c != this && c.gameObject != gameObject && !c.isTrigger && c.Overlaps(WorldCenter, WorldRadius)).ToList())
                Engine.Send(gameObject, "OnControllerColliderHit", new ControllerColliderHit { collider = c, controller = this, point = c.WorldCenter, moveDirection = motion.normalized });
        }
    }

    public class ControllerColliderHit
    {
        public CharacterController controller;
        public Collider collider;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public Vector3 point, moveDirection;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point, normal;
        public float distance;
        public Vector2 textureCoord;
        public Transform transform => collider?.transform;
    }

    public struct ContactPoint
    {
        public Vector3 point, normal;
        public Collider thisCollider, otherCollider;
    }

    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public Vector3 relativeVelocity;
    }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1, drag, angularDrag = 0.05f;
        public bool useGravity = true, isKinematic;
        public void AddForce(Vector3 f) => AddForce(f, ForceMode.Force);
        public void AddForce(Vector3 f, ForceMode mode)
        {
            if (isKinematic) return;
            switch (mode)
            {
                // Force changes velocity at once here; Unity applies it during the next physics
                // step.
                case ForceMode.Force: velocity += f * (Time.fixedDeltaTime / mass); break;
                case ForceMode.Acceleration: velocity += f * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: velocity += f / mass; break;
                default: velocity += f; break;
            }
        }
        public Vector3 position { get => transform.position; set => transform.position = value; }
    }

    public struct LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        { { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 } };
        /// <summary>プロジェクトのレイヤーを登録する (player が呼ぶ)</summary>
        public static void Register(string name, int layer) => layers[name] = layer;
        public static int NameToLayer(string name) => layers.TryGetValue(name, out int l) ? l : -1;
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~4;
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static HashSet<Collider> moving = new HashSet<Collider>();
        // 前の固定ステップでの剛体の位置 (transform で動かされたキネマティックなものも動いたとみなす)
        static Dictionary<Rigidbody, Vector3> last = new Dictionary<Rigidbody, Vector3>();
        internal static List<Collider> All()
        {
            var list = new List<Collider>();
            foreach (var c in Engine.LiveComponents()) if (c is Collider col && col.enabled && !c.destroyed) list.Add(col);
            return list;
        }
        internal static void Reset() { touching.Clear(); moving.Clear(); last.Clear(); gravity = new Vector3(0, -9.81f, 0); }

        public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray, out hit, float.PositiveInfinity, DefaultRaycastLayers);
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) => Raycast(ray, out hit, maxDistance, DefaultRaycastLayers);
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = default; bool found = false;
            foreach (var c in All())
            {
                // Triggers are always skipped here; Unity hits them unless
                // Physics.queriesHitTriggers is turned off, and it is on by default.
                if ((layerMask & (1 << c.gameObject.layer)) == 0 || c.isTrigger) continue;
                if (c.Raycast(ray, maxDistance, out var h) && (!found || h.distance < hit.distance)) { hit = h; found = true; }
            }
            return found;
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) => Raycast(new Ray(origin, direction), out hit, maxDistance);
        public static Collider[] OverlapSphere(Vector3 position, float radius) => OverlapSphere(position, radius, -1);
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) =>
            All().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && c.Overlaps(position, radius)).ToArray();

        // 固定ステップごと: 剛体を動かし、粒子の当たりと接触を知らせる
        internal static void Step(float dt)
        {
            var rbs = new List<Rigidbody>(); var particles = new List<ParticleSystem>(); var cols = new List<Collider>();
            foreach (var c in Engine.LiveComponents())
            {
                if (c.destroyed) continue;
                if (c is Rigidbody r) rbs.Add(r);
                else if (c is ParticleSystem p) particles.Add(p);
                else if (c is Collider col && col.enabled) cols.Add(col);
            }
            foreach (var rb in rbs)
            {
                if (rb.isKinematic || rb.destroyed) continue;
                if (rb.useGravity) rb.velocity += gravity * dt;
                if (rb.velocity.x == 0 && rb.velocity.y == 0 && rb.velocity.z == 0 && rb.angularVelocity.sqrMagnitude == 0) continue;
                if (rb.drag > 0) rb.velocity *= Math.Max(0, 1 - rb.drag * dt);
                rb.transform.position += rb.velocity * dt;
                if (rb.angularVelocity.sqrMagnitude > 0)
                    rb.transform.rotation = Quaternion.AngleAxis(rb.angularVelocity.magnitude * dt * Mathf.Rad2Deg, rb.angularVelocity) * rb.transform.rotation;
            }
            foreach (var ps in particles) ps.Emit(dt);
            var moved = new HashSet<Rigidbody>(rbs.Where(r => r.isKinematic && last.TryGetValue(r, out var p) && p != r.transform.position));
            last = rbs.ToDictionary(r => r, r => r.transform.position);
            Contacts(cols.Where(c => !c.destroyed && c.gameObject.activeInHierarchy).ToList(), moved);
        }
        // 動いている剛体 (止まっているものは眠っているとみなす) か、剛体つきのトリガーがある組だけを調べる
        static void Contacts(List<Collider> cols, HashSet<Rigidbody> moved)
        {
            var movers = cols.Where(c => c.attachedRigidbody is Rigidbody rb && (!rb.isKinematic && (rb.useGravity || rb.velocity != Vector3.zero) || c.isTrigger || moved.Contains(rb))).ToList();
            var now = new HashSet<(Collider, Collider)>();
            var woke = new HashSet<Collider>(movers.Where(m => !moving.Contains(m) && !m.attachedRigidbody.isKinematic));
            moving = new HashSet<Collider>(movers);
            if (movers.Count == 0) { touching.Clear(); return; }
            foreach (var a in movers)
                foreach (var b in cols)
                {
                    if (a == b || a.gameObject == b.gameObject || movers.Contains(b) && cols.IndexOf(b) < cols.IndexOf(a)) continue;
                    if (!a.Overlaps(b.WorldCenter, b.WorldRadius) || !b.Overlaps(a.WorldCenter, a.WorldRadius)) continue;
                    now.Add((a, b));
                    // 眠っていたあいだから触れていたものは、起きたときに新しく触れたとはみなさない
                    if (touching.Contains((a, b)) || woke.Contains(a)) continue;
                    if (a.isTrigger || b.isTrigger) { Engine.Send(a.gameObject, "OnTriggerEnter", b); Engine.Send(b.gameObject, "OnTriggerEnter", a); }
                    else
                    {
                        Vector3 p = (a.WorldCenter * b.WorldRadius + b.WorldCenter * a.WorldRadius) / Math.Max(1e-6f, a.WorldRadius + b.WorldRadius);
                        Engine.Send(a.gameObject, "OnCollisionEnter", Make(a, b, p));
                        Engine.Send(b.gameObject, "OnCollisionEnter", Make(b, a, p));
                    }
                }
            touching.Clear(); touching.UnionWith(now);
        }
        static Collision Make(Collider self, Collider other, Vector3 p) => new Collision
        {
            collider = other,
            relativeVelocity = (other.attachedRigidbody?.velocity ?? Vector3.zero) - (self.attachedRigidbody?.velocity ?? Vector3.zero),
            contacts = new[] { new ContactPoint { point = p, normal = (self.WorldCenter - other.WorldCenter).normalized, thisCollider = self, otherCollider = other } }
        };
    }
}
