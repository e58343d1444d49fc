// Stand-in for the Unity engine, which can't run here: its value types, rendering pieces and
// small services, with only the members the game's scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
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

        public static float Distance(Vector3 a, Vector3 b)
        {
            var d = a - b;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        /// <summary>
        /// Moves current toward target by at most maxDistanceDelta, never past it.
        /// </summary>
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            var distance = Distance(current, target);
            if (distance <= maxDistanceDelta || distance == 0)
                return target;
            return current + (target - current) * (maxDistanceDelta / distance);
        }

        public override string ToString()
        {
            return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        /// <summary>
        /// Turns z degrees about z, then x about x, then y about y.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            return Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);
        }

        private static Quaternion Axis(float ax, float ay, float az, float degrees)
        {
            var half = degrees * Math.PI / 360.0;
            var s = (float)Math.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
        }

        public static Quaternion Inverse(Quaternion q)
        {
            return new Quaternion(-q.x, -q.y, -q.z, q.w);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var p = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
            return new Vector3(p.x, p.y, p.z);
        }

        public override string ToString()
        {
            return string.Format("({0:F2}, {1:F2}, {2:F2}, {3:F2})", x, y, z, w);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color yellow { get { return new Color(1, 0.92f, 0.016f, 1); } }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static Color red { get { return new Color(1, 0, 0, 1); } }

        public override string ToString()
        {
            return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    public static class Time
    {
        /// <summary>
        /// A plain field that the host's frame loop writes; in Unity deltaTime is read-only and set
        /// by the engine.
        /// </summary>
        public static float deltaTime;
    }

    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        /// <summary>
        /// From min up to but not including max.
        /// </summary>
        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            // Writes to the process's standard output; Unity's Debug.Log writes to the Unity
            // console and player log instead.
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            // Only records the request for the host to see; Unity's Application.Quit closes the
            // running player.
            Engine.QuitRequested = true;
        }
    }

    public class Texture2D : Object
    {
        /// <summary>
        /// Width and height are ignored and no pixel data exists; Unity's constructor makes a
        /// texture of that size.
        /// </summary>
        public Texture2D(int width, int height)
        {
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetTexture(string name, Texture2D value) { textures[name] = value; }
        public void SetColor(string name, Color value) { colors[name] = value; }

        public Texture2D GetTexture(string name)
        {
            Texture2D value;
            return textures.TryGetValue(name, out value) ? value : null;
        }

        public Color GetColor(string name)
        {
            Color value;
            return colors.TryGetValue(name, out value) ? value : default(Color);
        }
    }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
        private Material instance;

        /// <summary>
        /// Each renderer gets a material of its own on first use; a copy of the renderer does not
        /// share it.
        /// </summary>
        public Material material
        {
            get
            {
                // The new material starts with no textures or colors, whereas Unity's material
                // getter copies the renderer's shared material.
                if (instance == null)
                    instance = new Material();
                return instance;
            }
        }
    }
}
