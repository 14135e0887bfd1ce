// Stand-in for the Unity engine: vectors, colours, cameras, animation, sound, particles, assets, the
// straight-line NavMeshAgent and the UI components. Nothing is drawn or heard; what played is recorded.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public Vector3(float x, float y) : this(x, y, 0)
        {
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 right => new Vector3(1, 0, 0);

        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

        public void Normalize() => this = normalized;

        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object other) => other is Vector3 v && this == v;
        public override int GetHashCode() => HashCode.Combine(x, y, z);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera tagged "MainCamera".</summary>
        public static Camera main => Engine.objects.Where(o => o.activeInHierarchy && o.CompareTag("MainCamera"))
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        /// <summary>A plain perspective projection with a square view of 60 degrees.</summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 d = position - transform.position, f = transform.forward, r = transform.right;
            Vector3 u = new Vector3(f.y * r.z - f.z * r.y, f.z * r.x - f.x * r.z, f.x * r.y - f.y * r.x);
            float depth = Vector3.Dot(d, f), half = 2 * depth * MathF.Tan(MathF.PI / 6);
            return new Vector3(0.5f + Vector3.Dot(d, r) / half, 0.5f + Vector3.Dot(d, u) / half, depth);
        }
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        /// <summary>
        /// Any parameter name is stored and read back here; Unity only keeps parameters the
        /// controller defines and warns on any other name.
        /// </summary>
        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        /// <summary>
        /// isPlaying is a plain field that stays true until Stop, unlike Unity, where it is
        /// read-only and turns false once a non-looping clip ends.
        /// </summary>
        public bool isPlaying;

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;

        public void PlayOneShot(AudioClip clip, float volumeScale = 1) => isPlaying = true;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Play() => isPlaying = true;
    }

    public class Sprite : Object
    {
    }

    public class Texture : Object
    {
    }
}

namespace UnityEngine.AI
{
    /// <summary>Plans nothing and moves nothing: it points straight at the destination.</summary>
    public class NavMeshAgent : Behaviour
    {
        private Vector3? destination;
        public float speed = 3.5f;
        public float stoppingDistance;
        public bool updatePosition = true;
        public bool updateRotation = true;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        public float remainingDistance => destination == null ? 0 : Vector3.Distance(transform.position, destination.Value);

        /// <summary>
        /// Keeps full speed however close the destination is, and remainingDistance is the
        /// straight-line gap; stoppingDistance is never read, whereas Unity's agent follows a
        /// planned path and brakes as it arrives.
        /// </summary>
        public Vector3 desiredVelocity => destination == null ? Vector3.zero : (destination.Value - transform.position).normalized * speed;
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
        public Color color = new Color(1, 1, 1, 1);
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Button : MonoBehaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            private readonly List<Action> listeners = new List<Action>();

            public void AddListener(Action call) => listeners.Add(call);

            /// <summary>The host clicks the button with this.</summary>
            public void Invoke()
            {
                foreach (Action call in listeners.ToList())
                    call();
            }
        }
    }

    public class Image : MonoBehaviour
    {
        public Sprite overrideSprite;
    }

    public class RawImage : MonoBehaviour
    {
        public Texture texture;
    }
}
