// Stand-in for the Unity engine (UnityEngine): values, assets, components and static services that
// the game's scripts call. Sounds and sprites print as lines through EngineHost.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }

        public static Vector2 ClampMagnitude(Vector2 vector, float maxLength)
        {
            return vector.magnitude > maxLength ? vector * (maxLength / vector.magnitude) : vector;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    }

    /// <summary>
    /// A rotation, kept as its Euler angles.
    /// </summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { eulerAngles = new Vector3(x, y, z) };
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red { get { return new Color(1f, 0f, 0f); } }
        public static Color green { get { return new Color(0f, 1f, 0f); } }
        public static Color white { get { return new Color(1f, 1f, 1f); } }

        public static Color Lerp(Color a, Color b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }
    }

    /// <summary>
    /// A curve from one key to another with flat ends.
    /// </summary>
    public class AnimationCurve
    {
        private float _timeStart;
        private float _valueStart;
        private float _timeEnd;
        private float _valueEnd;

        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve { _timeStart = timeStart, _valueStart = valueStart, _timeEnd = timeEnd, _valueEnd = valueEnd };
        }

        public float Evaluate(float time)
        {
            float s = Math.Clamp((time - _timeStart) / (_timeEnd - _timeStart), 0f, 1f);
            return _valueStart + (_valueEnd - _valueStart) * s * s * (3f - 2f * s);
        }
    }

    public static class Mathf
    {
        public const float Rad2Deg = (float)(180.0 / Math.PI);

        public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
        public static int RoundToInt(float f) { return (int)Math.Round(f); }
    }

    public static class Random
    {
        private static readonly System.Random _random = new System.Random();

        /// <summary>
        /// The upper bound is exclusive.
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            return maxExclusive <= minInclusive ? minInclusive : _random.Next(minInclusive, maxExclusive);
        }
    }

    public static class Time
    {
        public static float time { get { return EngineHost._frame * EngineHost.FrameTime; } }
        public static float deltaTime { get { return EngineHost.FrameTime; } }
        /// <summary>
        /// Equals the frame step here, unlike Unity, where fixedDeltaTime is its own setting (0.02
        /// s by default), so physics moves and frame updates both advance by FrameTime.
        /// </summary>
        public static float fixedDeltaTime { get { return EngineHost.FrameTime; } }
    }

    public static class Debug
    {
        public static void Log(object message) { EngineHost.Log(message?.ToString()); }
        /// <summary>
        /// Prints an ordinary host line with a "Warning: " prefix, where Unity records a
        /// warning-type log entry.
        /// </summary>
        public static void LogWarning(object message) { EngineHost.Log("Warning: " + message); }
    }

    public enum KeyCode
    {
        Space = 32
    }

    public static class Input
    {
        /// <summary>
        /// True in a frame in which the host holds the key.
        /// </summary>
        public static bool GetKey(KeyCode key) { return EngineHost._keys.Contains(key); }
    }

    public class SerializeField : Attribute { }

    public class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The text is dropped, unlike Unity, whose HeaderAttribute keeps it in its header field;
        /// SpaceAttribute and TooltipAttribute below drop their arguments the same way, where Unity
        /// keeps them in height and tooltip.
        /// </summary>
        public HeaderAttribute(string header) { }
    }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
        public int order { get; set; }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class WaitForSeconds
    {
        internal readonly float _seconds;

        public WaitForSeconds(float seconds) { _seconds = seconds; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;

        internal override string Show() { return "sprite " + sprite?.name; }
    }

    /// <summary>
    /// Play prints a line naming the clip.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play() { EngineHost.Log(gameObject.name + " plays " + clip?.name); }
    }

    /// <summary>
    /// MovePosition moves the transform at the frame's physics step.
    /// </summary>
    public class Rigidbody2D : Component
    {
        private Vector2? _target;

        public Vector2 position { get { return transform.position; } }

        public void MovePosition(Vector2 position) { _target = position; }

        internal void Move()
        {
            if (_target.HasValue)
            {
                transform.position = new Vector3(_target.Value.x, _target.Value.y, transform.position.z);
                _target = null;
            }
        }
    }

    /// <summary>
    /// The stand-in's colliders are circles of this radius around the object's position.
    /// </summary>
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public float radius = 0.5f;
    }
}
