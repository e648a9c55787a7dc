// Stand-in for the Unity engine (UnityEngine): maths, time, input, saved prefs, the application,
// and the plain holders (audio, animator, camera, colliders, renderers, materials, sprites).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            float length = (float)Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
            float s = (float)Math.Sin(angle * Mathf.Deg2Rad / 2) / length;
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(angle * Mathf.Deg2Rad / 2));
        }

        /// <summary>Rotates about z, then x, then y, as Unity does.</summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            return AngleAxis(y, new Vector3(0f, 1f, 0f)) * AngleAxis(x, new Vector3(1f, 0f, 0f)) * AngleAxis(z, Vector3.forward);
        }

        public Vector3 eulerAngles
        {
            get
            {
                double ex = Math.Asin(Math.Clamp(2 * (w * x - y * z), -1.0, 1.0));
                double ey = Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
                double ez = Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
                return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
            }
        }

        static float Degrees(double radians)
        {
            return (float)((radians / Mathf.Deg2Rad % 360 + 360) % 360);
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
            Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0f) * new Quaternion(-q.x, -q.y, -q.z, q.w);
            return new Vector3(r.x, r.y, r.z);
        }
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

        public Color(float r, float g, float b) : this(r, g, b, 1f)
        {
        }

        public static Color grey { get { return new Color(0.5f, 0.5f, 0.5f); } }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)(Math.PI / 180);

        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : value > max ? max : value;
        }

        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Clamp(t, 0f, 1f);
        }

        public static float Cos(float f)
        {
            return (float)Math.Cos(f);
        }
    }

    public static class Random
    {
        /// <summary>
        /// Seeded with 1, so every run draws the same sequence; Unity seeds its generator
        /// differently on each run.
        /// </summary>
        static System.Random random = new System.Random(1);

        public static int Range(int min, int max)
        {
            return max <= min ? min : random.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            // NextDouble stays below 1, so max itself is never returned, while Unity's float Range
            // can return max.
            return min + (float)random.NextDouble() * (max - min);
        }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale = 1f;

        internal static void Advance(float realSeconds)
        {
            frameCount++;
            unscaledDeltaTime = realSeconds;
            unscaledTime += realSeconds;
            // Passes any frame length straight through, while Unity caps deltaTime at
            // Time.maximumDeltaTime.
            deltaTime = realSeconds * timeScale;
            time += deltaTime;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed size here, unlike Unity, where width and height follow the real screen or
        /// window.
        /// </summary>
        public static int width = 1920;
        public static int height = 1080;
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>The phone's tilt; the host sets it.</summary>
        public static Vector3 acceleration { get; set; }

        /// <summary>
        /// An axis never set gives 0 here, unlike Unity, which throws for an axis that is not set
        /// up. The value also comes back exactly as set, with none of Unity's smoothing of keyboard
        /// axes.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            float value;
            axes.TryGetValue(axisName, out value);
            return value;
        }

        /// <summary>Holds an axis at a value, as a held on-screen button does; the host sets it.</summary>
        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }
    }

    /// <summary>Ints and floats kept in a plain text file, one "type key value" a line.</summary>
    public static class PlayerPrefs
    {
        /// <summary>The file; the host or a test may point it elsewhere.</summary>
        public static string filePath = "PlayerPrefs.txt";
        static Dictionary<string, object> values;
        static string loadedPath;

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null || loadedPath != filePath)
                {
                    loadedPath = filePath;
                    values = new Dictionary<string, object>();
                    if (File.Exists(filePath))
                        foreach (string[] line in File.ReadAllLines(filePath).Select(l => l.Split('\t')).Where(l => l.Length == 3))
                            values[line[1]] = line[0] == "int" ? int.Parse(line[2], CultureInfo.InvariantCulture)
                                : (object)float.Parse(line[2], CultureInfo.InvariantCulture);
                }
                return values;
            }
        }

        /// <summary>
        /// Every set rewrites the whole file at once; Unity keeps changes in memory until
        /// PlayerPrefs.Save or quitting.
        /// </summary>
        static void Set(string key, object value)
        {
            Values[key] = value;
            Save();
        }

        static void Save()
        {
            File.WriteAllLines(filePath, Values.Select(pair => (pair.Value is int ? "int" : "float")
                + "\t" + pair.Key + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture)));
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is float ? (float)value : defaultValue;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }

    public static class Application
    {
        public static string companyName = "";
        public static string productName = "";
        public static string bundleIdentifier = "";
        public static int loadedLevel { get; internal set; }
        public static event Action quitting;

        public static void OpenURL(string url)
        {
            // Only prints the address; unlike Unity, nothing is opened.
            Console.WriteLine("OpenURL: " + url);
        }

        public static void Quit()
        {
            Console.WriteLine("Quit");
            if (quitting != null)
                quitting();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class SerializeField : Attribute
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class ExecuteInEditMode : Attribute
    {
    }

    public enum TextAnchor
    {
        UpperLeft, MiddleCenter
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Only sets the flag: nothing is heard, and isPlaying stays true until Stop, whereas in
        /// Unity it turns false when the clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public float GetFloat(string name)
        {
            float value;
            floats.TryGetValue(name, out value);
            return value;
        }

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }
    }

    public class Camera : Behaviour
    {
    }

    public class Collider : Component
    {
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    /// <summary>A named placeholder: there is no renderer here.</summary>
    public class Material : Object
    {
        public Material(string name)
        {
            this.name = name;
        }
    }

    public class Texture : Object
    {
    }

    public class RenderTexture : Texture
    {
    }

    /// <summary>A blank placeholder sprite with a name.</summary>
    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public static class RenderSettings
    {
        public static Material skybox;
        public static Color fogColor;
    }
}
