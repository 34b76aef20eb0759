// Stand-in for the Unity engine's built-in components and assets (camera, light, renderer, audio,
// animator, physics in the road plane). Nothing is drawn or heard.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        public static Camera main =>
            GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        /// <summary>No renderer: the point relative to the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position) => position - transform.position;
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1;
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Material() { }
        public Material(Material source) { name = source.name; color = source.color; }
        /// <summary>
        /// This sets nothing, unlike Unity, which shifts the material's texture by the offset.
        /// </summary>
        public void SetTextureOffset(string propertyName, Vector2 offset) { }
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class MeshRenderer : Renderer { }

    public class Rigidbody : Component
    {
        /// <summary>Forces move nothing here.</summary>
        public void AddForce(float x, float y, float z) { }
        public void AddTorque(float x, float y, float z) { }
    }

    /// <summary>A circle in the road plane (x, z) of the given radius.</summary>
    public class Collider : Behaviour
    {
        public float radius = 0.5f;
        public bool isTrigger;
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders() => GameObject.all.Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();

        static float Gap(Collider c, Vector3 p)
        {
            Vector3 d = c.transform.position - p;
            return (float)System.Math.Sqrt(d.x * d.x + d.z * d.z) - c.radius;
        }

        /// <summary>After a fixed step: pairs that begin to overlap get OnTriggerEnter or OnCollisionEnter.</summary>
        internal static void Step()
        {
            // Any two enabled colliders on active objects get these messages here, and only the
            // enter message once per new overlap. Unity sends them only when one of the pair has a
            // Rigidbody, and also sends stay and exit messages.
            var colliders = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (Gap(a, b.transform.position) < b.radius) now.Add((a, b));
                }
            foreach (var (a, b) in now.Where(p => !touching.Contains(p)).ToList())
            {
                if (a.destroyed || b.destroyed) continue;
                bool trigger = a.isTrigger || b.isTrigger;
                Send(a, trigger ? b : new Collision { collider = b }, trigger);
                Send(b, trigger ? a : new Collision { collider = a }, trigger);
            }
            touching = now;
        }

        static void Send(Collider to, object other, bool trigger)
        {
            foreach (var b in to.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (b.awoken && !b.destroyed) Engine.Send(b, trigger ? "OnTriggerEnter" : "OnCollisionEnter", other);
        }

        /// <summary>The nearest circle along the ray in the road plane; a ray starting inside a circle does not hit it.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            var flat = new Vector3(direction.x, 0, direction.z);
            if (flat.magnitude < 1e-6f) return false;
            flat = flat / flat.magnitude;
            float best = maxDistance;
            foreach (var c in Colliders())
            {
                if (Gap(c, origin) <= 0) continue;
                Vector3 to = c.transform.position - origin;
                to.y = 0;
                float along = Vector3.Dot(to, flat), side2 = Vector3.Dot(to, to) - along * along;
                float dist = along - (float)System.Math.Sqrt(System.Math.Max(c.radius * c.radius - side2, 0));
                if (along > 0 && side2 <= c.radius * c.radius && dist <= best)
                {
                    best = dist;
                    hitInfo.transform = c.transform;
                }
            }
            return hitInfo.transform != null;
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public float pitch = 1, volume = 1;
        /// <summary>
        /// This plays nothing, unlike Unity, which starts the clip.
        /// </summary>
        public void Play() { }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1;
    }

    public class RuntimeAnimatorController : Object { }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        /// <summary>
        /// The state is not changed here, unlike Unity, where the animator switches to that state.
        /// </summary>
        public void Play(int stateNameHash) { }
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Texture2D : Object { }

    public class Sprite : Object { }
}
