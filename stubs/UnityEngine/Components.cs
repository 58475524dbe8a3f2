// Stand-in for Unity's built-in components and assets: camera, renderers, sprites, textures,
// materials, animation, particles, audio, 2D colliders and raycasts, canvases, immediate GUI and WWW.
// They hold their values; no pixels are drawn and no sound is played: what would play is written.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>An orthographic camera; the main one is the camera tagged "MainCamera".</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float aspect { get { return Screen.width / (float)Screen.height; } }

        public static Camera main
        {
            get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width * 2f - 1f) * orthographicSize * aspect,
                c.y + (p.y / Screen.height * 2f - 1f) * orthographicSize, c.z + p.z);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;
        /// <summary>A unit box at the object, scaled with it.</summary>
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public float pixelsPerUnit { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { texture = texture, rect = rect, pixelsPerUnit = pixelsPerUnit };
        }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        /// <summary>Reads the size from PNG data; the pixels are not kept.</summary>
        public bool LoadImage(byte[] data)
        {
            if (data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
            height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            return true;
        }
    }

    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Shader shader;
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public Material(Shader shader) { this.shader = shader; name = shader == null ? "" : shader.name; }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            floats = new Dictionary<string, float>(source.floats);
        }

        public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
        public float GetFloat(string propertyName) { float v; floats.TryGetValue(propertyName, out v); return v; }
    }

    /// <summary>A clip of a set length; the stand-in keeps no curves.</summary>
    public class AnimationClip : Object
    {
        public float length;
    }

    public class AnimationState
    {
        public string name;
        public float length;
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips = new AnimationClip[0];
    }

    /// <summary>Plays named clips; a clip plays until its length has passed.</summary>
    public class Animation : Behaviour
    {
        public AnimationClip clip;
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        AnimationState playing;
        double playedAt;

        public void AddClip(AnimationClip clip, string newName)
        {
            states[newName] = new AnimationState { name = newName, length = clip.length };
        }

        public AnimationState this[string name] { get { AnimationState s; states.TryGetValue(name, out s); return s; } }

        public bool Play() { return clip != null && Play(clip.name); }

        public bool Play(string animation)
        {
            if (clip != null && !states.ContainsKey(clip.name)) AddClip(clip, clip.name);
            if (!states.TryGetValue(animation, out playing)) return false;
            playedAt = Engine.clock;
            return true;
        }

        public void Stop() { playing = null; }

        public bool isPlaying { get { return playing != null && Engine.clock - playedAt < playing.length; } }

        public bool IsPlaying(string name) { return isPlaying && playing.name == name; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    /// <summary>Writes what it plays; the device is not rebuilt.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        double startedAt = double.MinValue;

        public bool isPlaying { get { return clip != null && Engine.clock - startedAt < clip.length; } }

        public void Play()
        {
            startedAt = Engine.clock;
            Debug.Log("AudioSource plays " + (clip == null ? "nothing" : clip.name));
        }

        public void PlayOneShot(AudioClip oneShot) { Debug.Log("AudioSource plays one shot " + (oneShot == null ? "nothing" : oneShot.name)); }

        public void Stop() { startedAt = double.MinValue; }
    }

    /// <summary>A box collider: size and offset in the object's units.</summary>
    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public Vector2 size = Vector2.one;

        public bool OverlapPoint(Vector2 point)
        {
            Vector3 c = transform.position, s = transform.lossyScale;
            return Math.Abs(point.x - c.x - offset.x * s.x) <= size.x * Math.Abs(s.x) / 2f
                && Math.Abs(point.y - c.y - offset.y * s.y) <= size.y * Math.Abs(s.y) / 2f;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        /// <summary>A zero direction asks which enabled collider holds the point.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            return new RaycastHit2D { collider = Object.FindObjectsOfType<Collider2D>().FirstOrDefault(c => c.enabled && c.OverlapPoint(origin)) };
        }
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }

    public static class GUI
    {
        /// <summary>True in the OnGUI of the frame where the host pressed the mouse inside rect (GUI y runs down).</summary>
        public static bool Button(Rect position, string text)
        {
            Vector3 m = Input.mousePosition;
            return Engine.inGUI && Input.GetMouseButtonDown(0) && position.Contains(new Vector2(m.x, Screen.height - m.y));
        }
    }

    /// <summary>Downloads a url (file:// is read from disk); done when the answer or an error has come.</summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<byte[]> download;

        public WWW(string url)
        {
            download = url.StartsWith("file://") ? Task.FromResult(File.ReadAllBytes(new Uri(url).LocalPath)) : client.GetByteArrayAsync(url);
        }

        public bool isDone { get { return download.IsCompleted; } }
        public byte[] bytes { get { return download.Status == TaskStatus.RanToCompletion ? download.Result : new byte[0]; } }
        public string error { get { return download.IsFaulted ? download.Exception.InnerException.Message : null; } }
    }
}
