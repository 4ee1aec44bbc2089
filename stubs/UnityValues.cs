// Stand-in for the Unity engine: its value types, statics, physics, audio, light, particles and
// UI Image, with the members that the scripts call. Written from the scripts' calls; not Unity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
        public override string ToString() { return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public override string ToString() { return string.Format("RGBA({0:0.000}, {1:0.000}, {2:0.000}, {3:0.000})", r, g, b, a); }
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }

        static readonly int[] perm = Shuffled();

        static int[] Shuffled()
        {
            var random = new System.Random(1);
            int[] p = Enumerable.Range(0, 256).OrderBy(i => random.Next()).ToArray();
            return p.Concat(p).ToArray();
        }

        // Perlin's gradient noise on the unit grid, scaled from about -1..1 into 0..1.
        public static float PerlinNoise(float x, float y)
        {
            int xi = (int)Math.Floor(x) & 255, yi = (int)Math.Floor(y) & 255;
            float xf = x - (float)Math.Floor(x), yf = y - (float)Math.Floor(y);
            float u = Fade(xf), v = Fade(yf);
            int aa = perm[perm[xi] + yi], ab = perm[perm[xi] + yi + 1], ba = perm[perm[xi + 1] + yi], bb = perm[perm[xi + 1] + yi + 1];
            float top = Lerp(Grad(aa, xf, yf), Grad(ba, xf - 1, yf), u);
            float bottom = Lerp(Grad(ab, xf, yf - 1), Grad(bb, xf - 1, yf - 1), u);
            return Math.Clamp((Lerp(top, bottom, v) + 1) / 2, 0f, 1f);
        }

        static float Fade(float t) { return t * t * t * (t * (t * 6 - 15) + 10); }

        static float Grad(int hash, float x, float y)
        {
            switch (hash & 3)
            {
                case 0: return x + y;
                case 1: return -x + y;
                case 2: return x - y;
                default: return -x - y;
            }
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static float value { get { return (float)random.NextDouble(); } }
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1;
    }

    public class HideInInspectorAttribute : Attribute { }

    public enum ScreenOrientation { LandscapeLeft }

    public static class Screen
    {
        public static ScreenOrientation orientation;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        // There is no keyboard here, so no key is ever down.
        public static bool GetKey(KeyCode key) { return false; }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public enum ForceMode { Impulse }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;
        public float mass = 1;

        // The push points from the explosion, moved down by upwardsModifier, to the body, and falls
        // off linearly from full at the centre to nothing at the radius.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
        {
            float distance = Vector3.Distance(transform.position, explosionPosition);
            if (isKinematic || distance > explosionRadius) return;
            Vector3 direction = transform.position - (explosionPosition - Vector3.up * upwardsModifier);
            float push = explosionForce * (1 - distance / explosionRadius);
            velocity = velocity + direction * (push / direction.magnitude / mass);
        }
    }

    public class Collider : Component
    {
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
    }

    public static class Physics
    {
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Object.FindObjectsOfType<Collider>().Where(c => Vector3.Distance(c.transform.position, position) <= radius).ToArray();
        }
    }

    public class ParticleSystem : Component
    {
        public float startSize = 1, startSpeed = 5, startLifetime = 5;
        public bool isPlaying { get; private set; }
        internal bool emitting = true;

        public EmissionModule emission { get { return new EmissionModule(this); } }
        public void Clear() { }
        public void Play() { isPlaying = true; }

        public struct EmissionModule
        {
            readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem system) { this.system = system; }
            public bool enabled { get { return system.emitting; } set { system.emitting = value; } }
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) { return ints.TryGetValue(key, out int v) ? v : 0; }
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static void DeleteAll() { ints.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Application
    {
        public static int loadedLevel { get { return Engine.sceneIndex; } }
        public static void LoadLevel(string name) { Engine.Request(name); }
        public static void LoadLevel(int index) { Engine.Request(index); }
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        float fill = 1;
        public Color color = new Color(1, 1, 1, 1);
        public float fillAmount { get { return fill; } set { fill = Math.Clamp(value, 0f, 1f); } }
    }
}
