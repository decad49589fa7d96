// Stand-in for the Unity engine (UnityEngine): textures, sprites, materials, cameras, renderers,
// canvases, audio, animators and particles. They keep the values they are given and draw or play
// nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum DepthTextureMode { None = 0, Depth = 1 }

    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    /// <summary>Blank: pixels are not kept.</summary>
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        /// <summary>Takes the size from a PNG header; other data leaves the size as it is.</summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length == 0) return false;
            if (data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
                height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            }
            return true;
        }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
        public void DiscardContents() { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
            new Sprite { texture = texture, rect = rect };
    }

    /// <summary>Keeps the float properties set on it (0 for one never set).</summary>
    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0;
        public void SetFloat(string name, float value) { floats[name] = value; }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[0];
        public float startWidth = 1, endWidth = 1;
        public Color startColor = Color.white, endColor = Color.white;

        public int positionCount
        {
            get => positions.Length;
            set => System.Array.Resize(ref positions, value);
        }

        public Vector3 GetPosition(int index) => positions[index];

        /// <summary>Sets the first positionCount points (no more than given).</summary>
        public void SetPositions(Vector3[] points)
        {
            System.Array.Copy(points, positions, System.Math.Min(points.Length, positions.Length));
        }
    }

    public static class Screen
    {
        public static int width => 720;
        public static int height => 1280;
    }

    /// <summary>World and screen coordinates are the same.</summary>
    public class Camera : Behaviour
    {
        public DepthTextureMode depthTextureMode;
        public RenderTexture targetTexture;

        /// <summary>The first enabled camera tagged "MainCamera" on an active object.</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c.enabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 position) => position;
        public void Render() { }
    }

    public class Canvas : Behaviour
    {
        public bool overrideSorting;
        public int sortingOrder;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { bools[name] = value; }
    }

    /// <summary>length is settable here (not in Unity) for the host's placeholder clips.</summary>
    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    /// <summary>Plays nothing; lastPlayed (not Unity's) is the clip it was last told to play.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool mute, loop;
        public AudioClip lastPlayed;

        public void Play() { lastPlayed = clip; }
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) { lastPlayed = clip; }
    }

    public class ParticleSystem : Component { }

    public class Collider2D : Behaviour { }

    public class CircleCollider2D : Collider2D { }

    public class GUISkin : Object { }

    /// <summary>Immediate-mode GUI: nothing is laid out.</summary>
    public static class GUILayout
    {
        public static void Space(float pixels) { }
    }
}
