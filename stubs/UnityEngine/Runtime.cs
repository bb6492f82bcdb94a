// Stand-in for the rest of the Unity engine the scripts call (UnityEngine): time, input,
// application, screen, saved preferences, maths, logging, sprites, audio, the camera and 2D
// physics. A device's sound and a renderer are not rebuilt: playing a clip prints its name and a
// screenshot is a blank PNG of the right size.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// A fixed sixtieth of a second, unlike Unity, where deltaTime is the measured length of
        /// the last frame, so every frame here counts the same.
        /// </summary>
        public static float deltaTime => 1f / 60;
        public static float smoothDeltaTime => deltaTime;
    }

    public enum KeyCode { Escape }
    public enum TouchPhase { Began, Moved, Ended }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>Keys and touches last for the frame in which the host delivers them.</summary>
    public static class Input
    {
        static readonly HashSet<string> keys = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        static readonly List<Touch> touches = new List<Touch>();

        public static void HoldKey(string key) => keys.Add(key);
        public static void AddTouch(Touch touch) => touches.Add(touch);
        internal static void EndFrame() { keys.Clear(); touches.Clear(); }

        public static bool GetKey(KeyCode key) => keys.Contains(key.ToString());
        public static bool GetKeyDown(string key) => keys.Contains(key);
        /// <summary>
        /// Unlike Unity, the Horizontal axis jumps straight to -1, 0 or 1 from the arrow keys held
        /// this frame, with no smoothing, and an unknown axis name gives 0 instead of the error
        /// Unity raises.
        /// </summary>
        public static float GetAxis(string axisName) =>
            axisName == "Horizontal" ? (keys.Contains("RightArrow") ? 1 : 0) - (keys.Contains("LeftArrow") ? 1 : 0) : 0;

        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];

        // There is no mouse on a phone.
        public static Vector3 mousePosition => new Vector3();
        public static bool GetMouseButton(int button) => false;
        public static bool GetMouseButtonDown(int button) => false;
        public static bool GetMouseButtonUp(int button) => false;
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static bool isEditor => false;
        public static void Quit() => Engine.quit = true;
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);

        /// <summary>
        /// Unity saves the rendered frame; this stub writes a blank image straight away, sized
        /// Screen.width and Screen.height times superSize.
        /// </summary>
        public static void CaptureScreenshot(string filename, int superSize)
        {
            int width = Screen.width * superSize, height = Screen.height * superSize;
            var pixels = new MemoryStream();
            using (var zlib = new ZLibStream(pixels, CompressionLevel.Fastest, true))
                for (int y = 0; y < height; y++) zlib.Write(new byte[1 + width]);
            byte[] header = new byte[13];
            BigEndian(header, 0, width);
            BigEndian(header, 4, height);
            header[8] = 8;
            using FileStream png = File.Create(filename);
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", pixels.ToArray());
            Chunk(png, "IEND", new byte[0]);
        }

        static void Chunk(Stream png, string type, byte[] data)
        {
            byte[] head = new byte[8], crc = new byte[4];
            BigEndian(head, 0, data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
            BigEndian(crc, 0, (int)System.IO.Hashing.Crc32.HashToUInt32(head.Skip(4).Concat(data).ToArray()));
            png.Write(head);
            png.Write(data);
            png.Write(crc);
        }

        static void BigEndian(byte[] buffer, int at, int value)
        {
            for (int i = 0; i < 4; i++) buffer[at + i] = (byte)(value >> (24 - 8 * i));
        }
    }

    public static class Screen
    {
        public static int width = 640, height = 1136;
    }

    /// <summary>Kept in a file, playerprefs.txt in the working directory unless PLAYERPREFS_FILE names another.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;
        static string loadedFrom;

        static Dictionary<string, int> Values()
        {
            string file = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";
            if (file != loadedFrom)
            {
                loadedFrom = file;
                values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
            }
            return values;
        }

        public static int GetInt(string key) => Values().TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            // Unlike Unity, which writes preferences to disk on Save or on quit, each SetInt here
            // rewrites the whole file at once.
            Values()[key] = value;
            File.WriteAllLines(loadedFrom, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => min < max ? random.Next(min, max) : min;
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
        public static int Min(int a, int b) => Math.Min(a, b);
        public static float Abs(float f) => Math.Abs(f);
        public static int RoundToInt(float f) => (int)Math.Round(f);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogException(Exception exception) => Console.WriteLine("Exception: " + exception);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2();
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct LayerMask { }
    public struct Ray { }
    public struct RaycastHit { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public class Sprite : Object { }
    public class Texture : Object { }
    public class AudioClip : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("Sound: " + clip.name);
    }

    public class Camera : Component
    {
        public static Camera main { get; } = new Camera();
        // Screen and world share one coordinate system here.
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public class Collider2D : Component { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        /// <summary>With a zero direction: the active box collider under the point, if any.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => new RaycastHit2D
        {
            collider = Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<BoxCollider2D>()).FirstOrDefault(b =>
                Math.Abs(origin.x - b.transform.position.x) <= b.size.x / 2 && Math.Abs(origin.y - b.transform.position.y) <= b.size.y / 2)
        };
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite sprite;
        public Sprite overrideSprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Slider : Component
    {
        float current;
        public float minValue, maxValue;
        public float value { get => current; set => current = Math.Max(minValue, Math.Min(maxValue, value)); }
    }

    public class Scrollbar : Component
    {
        public float value;
    }
}
