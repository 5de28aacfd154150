// Stand-in for the engine's camera, rendering, animation and audio components. Nothing is drawn or
// heard: each keeps the state the scripts set (and an audio source keeps what it played).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>The camera of the active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                // Unlike Unity, which returns the first enabled camera tagged MainCamera, this
                // stub does not check that the camera is enabled.
                return go != null ? go.GetComponent<Camera>() : null;
            }
        }

        /// <summary>An orthographic camera looking along +z: the ray starts at the screen point's world x, y.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            // This stub always projects orthographically along +z and ignores the camera's
            // rotation and any perspective setting, unlike Unity, which uses the camera's full
            // projection; on a 1920x1080 screen with size 5 and the camera at x 0, the point
            // (1920, 540) gives x = (2 - 1) * 5 * 1.78, about 8.89.
            float aspect = (float)Screen.width / Screen.height;
            Vector3 p = transform.position;
            float x = p.x + (position.x / Screen.width * 2f - 1f) * orthographicSize * aspect;
            float y = p.y + (position.y / Screen.height * 2f - 1f) * orthographicSize;
            return new Ray(new Vector3(x, y, p.z), Vector3.forward);
        }
    }

    public class Material : Object
    {
        public int renderQueue = 2000;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        /// <summary>Set by the host: whether a camera sees the object.</summary>
        public bool isVisible;
        public Material[] materials = { new Material() };
    }

    public class Sprite : Object
    {
        public Bounds bounds = new Bounds(Vector3.zero, Vector3.one);
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TrailRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[0];

        public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
    }

    public class ParticleSystem : Component { }

    public class AudioListener : Behaviour { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public bool isPlaying;
        /// <summary>The names of the clips played, in order.</summary>
        public readonly List<string> played = new List<string>();

        public void Play()
        {
            isPlaying = clip != null;
            if (clip != null) played.Add(clip.name);
        }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip oneShot) { played.Add(oneShot.name); }
    }

    public class Texture2D : Object
    {
        public int width, height;

        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        /// <summary>A real PNG of the texture's (blank, black) pixels.</summary>
        public byte[] EncodeToPNG()
        {
            MemoryStream raw = new MemoryStream();
            using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Fastest, true))
                for (int y = 0; y < height; y++) z.Write(new byte[1 + width * 3], 0, 1 + width * 3);
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] header = new byte[13];
            BigEndian(header, 0, width);
            BigEndian(header, 4, height);
            header[8] = 8;
            header[9] = 2;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void BigEndian(byte[] b, int at, int v)
        {
            b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] b = new byte[12 + data.Length];
            BigEndian(b, 0, data.Length);
            for (int i = 0; i < 4; i++) b[4 + i] = (byte)type[i];
            Array.Copy(data, 0, b, 8, data.Length);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= b[i];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            BigEndian(b, 8 + data.Length, (int)~crc);
            s.Write(b, 0, b.Length);
        }
    }

    public static class ScreenCapture
    {
        /// <summary>A blank texture the size of the screen.</summary>
        public static Texture2D CaptureScreenshotAsTexture() { return new Texture2D(Screen.width, Screen.height); }
    }
}
