// Stand-in for Unity's physics, camera and renderer (UnityEngine): perspective camera rays,
// raycasts against axis-aligned BoxColliders with layer masks, trigger enter/exit once a frame,
// and renderer visibility on the main camera's screen.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct LayerMask
    {
        int mMask;
        /// <summary>Unity's built-in layers; the host adds its user layers (from the project's settings).</summary>
        internal static Dictionary<string, int> sLayers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }
        };
        public static implicit operator int(LayerMask _mask) { return _mask.mMask; }
        public static implicit operator LayerMask(int _mask) { return new LayerMask { mMask = _mask }; }
        public static int NameToLayer(string _name) { return sLayers.TryGetValue(_name, out int l) ? l : -1; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;
        internal virtual bool Hit(Ray _ray, out float _distance) { _distance = 0; return false; }
        internal virtual bool Overlaps(Collider _other) { return false; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>
        /// The box follows only the position, unlike Unity, where it also turns with the rotation
        /// and grows with the scale.
        /// </summary>
        internal Vector3 Min { get { return transform.position + center - size * 0.5f; } }
        internal Vector3 Max { get { return transform.position + center + size * 0.5f; } }

        /// <summary>Slab test of the ray against the axis-aligned box.</summary>
        internal override bool Hit(Ray _ray, out float _distance)
        {
            // Because tMin starts at 0, a ray that starts inside the box hits it at distance 0,
            // unlike Unity, whose raycasts miss colliders that contain their origin.
            float tMin = 0f, tMax = float.PositiveInfinity;
            Vector3 min = Min, max = Max;
            float[] o = { _ray.origin.x, _ray.origin.y, _ray.origin.z };
            float[] d = { _ray.direction.x, _ray.direction.y, _ray.direction.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            _distance = 0;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return false;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
                tMin = Math.Max(tMin, t1);
                tMax = Math.Min(tMax, t2);
                if (tMin > tMax) return false;
            }
            _distance = tMin;
            return true;
        }

        internal override bool Overlaps(Collider _other)
        {
            if (!(_other is BoxCollider b)) return false;
            Vector3 a0 = Min, a1 = Max, b0 = b.Min, b1 = b.Max;
            return a0.x <= b1.x && a1.x >= b0.x && a0.y <= b1.y && a1.y >= b0.y && a0.z <= b1.z && a1.z >= b0.z;
        }

        internal override string Info() { return "center " + center + ", size " + size + (isTrigger ? ", trigger" : ""); }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        static readonly HashSet<(Collider, Collider)> sTouching = new HashSet<(Collider, Collider)>();

        static IEnumerable<Collider> Live()
        {
            return Object.FindObjectsOfType<Collider>().Where(c => c.enabled);
        }

        public static bool Raycast(Ray _ray, out RaycastHit _hit, float _maxDistance)
        {
            return Raycast(_ray, out _hit, _maxDistance, DefaultRaycastLayers);
        }

        /// <summary>The nearest active collider on the ray whose layer is in the mask.</summary>
        public static bool Raycast(Ray _ray, out RaycastHit _hit, float _maxDistance, int _layerMask)
        {
            _hit = new RaycastHit();
            float best = _maxDistance;
            bool found = false;
            foreach (Collider c in Live())
            {
                if ((_layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (c.Hit(_ray, out float d) && d <= best)
                {
                    best = d;
                    found = true;
                    _hit = new RaycastHit { collider = c, distance = d, point = _ray.origin + _ray.direction * d };
                }
            }
            return found;
        }

        /// <summary>Sends OnTriggerEnter/OnTriggerExit to both sides of pairs that start or stop overlapping.</summary>
        internal static void Tick()
        {
            List<Collider> all = Live().ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if ((all[i].isTrigger || all[j].isTrigger) && all[i].gameObject != all[j].gameObject && all[i].Overlaps(all[j]))
                        now.Add((all[i], all[j]));
            foreach ((Collider a, Collider b) in now.Where(p => !sTouching.Contains(p)).ToList())
            {
                // Disabled behaviours get no message here, unlike Unity, which sends trigger
                // messages to disabled MonoBehaviours too.
                PlayerLoop.SendToObject(a.gameObject, "OnTriggerEnter", b);
                PlayerLoop.SendToObject(b.gameObject, "OnTriggerEnter", a);
            }
            foreach ((Collider a, Collider b) in sTouching.Where(p => !now.Contains(p)).ToList())
            {
                if (a) PlayerLoop.SendToObject(a.gameObject, "OnTriggerExit", b);
                if (b) PlayerLoop.SendToObject(b.gameObject, "OnTriggerExit", a);
            }
            sTouching.Clear();
            sTouching.UnionWith(now);
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        /// <summary>The enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera"); }
        }

        float Aspect { get { return (float)Screen.width / Screen.height; } }

        public Ray ScreenPointToRay(Vector3 _pos)
        {
            float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float nx = (_pos.x / Screen.width * 2f - 1f) * tan * Aspect;
            float ny = (_pos.y / Screen.height * 2f - 1f) * tan;
            return new Ray(transform.position, transform.rotation * new Vector3(nx, ny, 1f));
        }

        /// <summary>Pixels from the bottom left, z the distance in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 _pos)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (_pos - transform.position);
            float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float nx = local.x / (local.z * tan * Aspect), ny = local.y / (local.z * tan);
            return new Vector3((nx + 1f) * 0.5f * Screen.width, (ny + 1f) * 0.5f * Screen.height, local.z);
        }

        internal override string Info() { return "fieldOfView " + fieldOfView; }
    }

    public class Renderer : Component
    {
        internal bool mVisible;
        public bool enabled = true;

        /// <summary>Whether its position is on the main camera's screen.</summary>
        public bool isVisible { get { return mVisible; } }

        internal bool OnScreen()
        {
            Camera cam = Camera.main;
            if (cam == null || !enabled) return false;
            Vector3 p = cam.WorldToScreenPoint(transform.position);
            return p.z > 0 && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
        }

        internal static void Tick()
        {
            foreach (Renderer r in Object.FindObjectsOfType<Renderer>())
            {
                bool now = r.OnScreen();
                if (now == r.mVisible) continue;
                r.mVisible = now;
                PlayerLoop.SendToObject(r.gameObject, now ? "OnBecameVisible" : "OnBecameInvisible");
            }
        }

        internal override string Info() { return mVisible ? "visible" : "not visible"; }
    }

    public class MeshRenderer : Renderer { }
}
