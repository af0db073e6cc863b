// A plain stand-in for the Unity engine, not the engine itself: only the members the game's scripts
// call, each doing the simplest form of what Unity does. There is no physics engine, renderer or sound.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);

        public static Vector3 operator -(Vector3 v) => new Vector3(-v.x, -v.y, -v.z);

        /// <summary>
        /// Steps current toward target by at most maxDistanceDelta, never past it.
        /// </summary>
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float dx = target.x - current.x, dy = target.y - current.y, dz = target.z - current.z;
            var distance = MathF.Sqrt(dx * dx + dy * dy + dz * dz);
            if (distance <= maxDistanceDelta || distance == 0) return target;
            var t = maxDistanceDelta / distance;
            return new Vector3(current.x + dx * t, current.y + dy * t, current.z + dz * t);
        }
    }

    public struct Quaternion { }

    public struct Color
    {
        public float r, g, b;

        public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; }
    }

    public struct Bounds { public Vector3 size; }

    public class Transform
    {
        public Vector3 position;
        public Quaternion rotation;
    }

    public class GameObject
    {
        public string tag = "Untagged";
        public Transform transform = new Transform();
        private readonly List<Component> components = new List<Component>();

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Object
    {
        /// <summary>
        /// Frees an engine object. Here there is no engine memory to free, so the collector takes it.
        /// </summary>
        public static void Destroy(Object obj) { }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public bool CompareTag(string tag) => gameObject.tag == tag;
    }

    public class MonoBehaviour : Component { }

    /// <summary>
    /// No physics engine: a body of mass 1 takes one step of each force it is given.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;

        public void AddForceAtPosition(Vector3 force, Vector3 position)
        {
            var step = Time.deltaTime;
            velocity = new Vector3(velocity.x + force.x * step, velocity.y + force.y * step, velocity.z + force.z * step);
            var p = transform.position;
            transform.position = new Vector3(p.x + velocity.x * step, p.y + velocity.y * step, p.z + velocity.z * step);
        }

        public void MovePosition(Vector3 position) => transform.position = position;

        public void MoveRotation(Quaternion rotation) => transform.rotation = rotation;
    }

    public class Collider : Component
    {
        public Bounds bounds;
    }

    public class Shader
    {
        public static Shader Find(string name) => new Shader();
    }

    public class Material : Object
    {
        public Color color;

        public Material(Shader shader) { }
    }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public class Light : Component
    {
        public float intensity = 1f;
    }

    public class AudioSource : Component
    {
        public float volume = 1f;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    public enum KeyCode { B, Z, M, C, R, S, I, L }

    public static class Input
    {
        /// <summary>
        /// The keys held down now; the host sets them.
        /// </summary>
        public static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => heldKeys.Contains(key);
    }

    public static class Time
    {
        /// <summary>
        /// The fixed step, in seconds.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public static class Random
    {
        public static float Range(float min, float max) => min + (float)System.Random.Shared.NextDouble() * (max - min);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}
