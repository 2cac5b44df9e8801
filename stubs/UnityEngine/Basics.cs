// Stand-in for the rest of the Unity engine the scripts call (the host program, not rebuilt):
// maths, time, the screen, the log, assets, scenes, saved preferences, and plain components for
// the camera, sound, particles, renderers and colliders, which draw and play nothing here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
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

        public static Vector3 zero
        {
            get { return new Vector3(0, 0, 0); }
        }

        public static Vector3 one
        {
            get { return new Vector3(1, 1, 1); }
        }

        public static Vector3 up
        {
            get { return new Vector3(0, 1, 0); }
        }

        public static Vector3 forward
        {
            get { return new Vector3(0, 0, 1); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static Vector3 operator *(float d, Vector3 a)
        {
            return a * d;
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

        public static Color white
        {
            get { return new Color(1, 1, 1, 1); }
        }

        public static Color gray
        {
            get { return new Color(0.5f, 0.5f, 0.5f, 1); }
        }
    }

    public static class Mathf
    {
        public static float Pow(float f, float p)
        {
            return (float)Math.Pow(f, p);
        }

        public static float Clamp01(float value)
        {
            return Math.Max(0f, Math.Min(1f, value));
        }

        public static int RoundToInt(float f)
        {
            return (int)Math.Round(f);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>An int from min up to, not including, max.</summary>
        public static int Range(int min, int max)
        {
            return max > min ? random.Next(min, max) : min;
        }

        /// <summary>A float from min to max, both included.</summary>
        public static float Range(float min, float max)
        {
            return min + (float)random.NextDouble() * (max - min);
        }
    }

    public static class Time
    {
        /// <summary>The host's frame step times timeScale.</summary>
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            // This goes to standard error rather than to Unity's log.
            Console.Error.WriteLine(message);
        }

        public static void LogException(Exception exception)
        {
            // Unlike Unity, this also counts the exception in Engine.errors.
            Engine.errors++;
            Console.Error.WriteLine(exception);
        }
    }

    public static class Screen
    {
        public static int width
        {
            // The width is fixed at 1280, unlike Unity, which gives the real screen or window
            // size; height is likewise fixed at 720.
            get { return 1280; }
        }

        public static int height
        {
            get { return 720; }
        }

        /// <summary>0, as Unity answers where the screen's density is unknown.</summary>
        public static float dpi
        {
            get { return 0f; }
        }
    }

    public enum RuntimePlatform
    {
        OSXPlayer,
        IPhonePlayer,
        Android
    }

    public static class Application
    {
        public static RuntimePlatform platform
        {
            // This is always Android, unlike Unity, which reports the platform actually running.
            get { return RuntimePlatform.Android; }
        }
    }

    public static class Resources
    {
        /// <summary>A registered prefab (or its component of type T), else a blank placeholder.</summary>
        public static T Load<T>(string path) where T : Object
        {
            // Unlike Unity, which gives null for a path with no asset, an unregistered path of any
            // type other than Object or GameObject gives a blank placeholder.
            return Engine.Load<T>(path);
        }

        public static Object Load(string path)
        {
            return Engine.Load<Object>(path);
        }
    }

    /// <summary>
    /// Saved preferences, kept in the file at path (a setting: the PLAYERPREFS_FILE environment
    /// variable, else PlayerPrefs.txt in the working folder), written on every change.
    /// </summary>
    public static class PlayerPrefs
    {
        public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt";
        static Dictionary<string, object> values;
        static string loadedFrom;

        static Dictionary<string, object> Values
        {
            get
            {
                if (loadedFrom != path)
                {
                    loadedFrom = path;
                    values = new Dictionary<string, object>();
                    foreach (string[] line in File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('\t')) : new string[0][])
                    {
                        values[line[0]] = line[1] == "i" ? int.Parse(line[2], CultureInfo.InvariantCulture) : line[1] == "f" ? float.Parse(line[2], CultureInfo.InvariantCulture) : (object)line[2];
                    }
                }
                return values;
            }
        }

        static T Get<T>(string key, T defaultValue)
        {
            return Values.TryGetValue(key, out object value) && value is T found ? found : defaultValue;
        }

        static void Set(string key, object value)
        {
            Values[key] = value;
            File.WriteAllLines(path, values.Select(v => v.Key + "\t" + (v.Value is int ? "i" : v.Value is float ? "f" : "s") + "\t" + Convert.ToString(v.Value, CultureInfo.InvariantCulture)));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Get(key, defaultValue);
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Get(key, defaultValue);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(key, defaultValue);
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor;

        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get { return Engine.Live().Where(go => go.tag == "MainCamera").Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// This plays nothing, unlike Unity's AudioSource.Play.
        /// </summary>
        public void Play()
        {
        }
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// This emits nothing, unlike Unity's ParticleSystem.Play.
        /// </summary>
        public void Play()
        {
        }
    }

    public class Material : Object
    {
    }

    public class Texture2D : Object
    {
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class SphereCollider : Component
    {
    }

    public class Collision
    {
    }

    public class AnimationCurve
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads the scene at the end of the frame, in place of every loaded object.</summary>
        public static void LoadScene(string sceneName)
        {
            Engine.LoadScene(sceneName);
        }
    }
}
