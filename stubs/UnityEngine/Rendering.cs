// Stand-in for UnityEngine's rendering, animation and audio: blank sprites and textures, Animator with events, silent audio.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    /// <summary>A named blank picture with a rect.</summary>
    public sealed class Sprite : Object
    {
        public Rect rect { get; private set; }
        public Texture2D texture { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, name = texture.name };
    }

    public enum TextureFormat { RGB24, RGBA32 }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    /// <summary>A blank texture: reading the screen gives blank pixels, which encode to a real PNG.</summary>
    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }
        public void Apply() { }

        /// <summary>
        /// Ignores any pixels: each row is written as zero bytes (one per row plus three per
        /// pixel), whereas Unity encodes the texture's real contents.
        /// </summary>
        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Fastest, true))
                for (int y = 0; y < height; y++) z.Write(new byte[1 + width * 3]);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(png, "IHDR", BigEndian(width).Concat(BigEndian(height)).Concat(new byte[] { 8, 2, 0, 0, 0 }).ToArray());
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        /// <summary>
        /// Reads only the width and height from a PNG header and keeps no pixels, and anything
        /// else, JPG included, gives false; Unity decodes PNG and JPG data.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            if (data.Length < 24 || data[12] != 'I' || data[13] != 'H') return false;
            width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            return true;
        }

        static byte[] BigEndian(int v) => new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };
        static void Chunk(Stream s, string type, byte[] data)
        {
            var body = type.Select(c => (byte)c).Concat(data).ToArray();
            s.Write(BigEndian(data.Length));
            s.Write(body);
            uint crc = 0xFFFFFFFF;
            foreach (var b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            s.Write(BigEndian((int)~crc));
        }
    }

    /// <summary>The animation states' events, as Unity's animation clips carry them.</summary>
    public class RuntimeAnimatorController : Object
    {
        internal readonly Dictionary<string, (float time, string function)> mEvents = new Dictionary<string, (float, string)>();
        /// <summary>
        /// One event per state: a second AddEvent for the same state replaces the first, whereas a
        /// Unity clip can carry several events.
        /// </summary>
        public void AddEvent(string state, float time, string function) => mEvents[state] = (time, function);
    }

    public sealed class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public string CurrentState { get; private set; }
        public void Play(string stateName)
        {
            CurrentState = stateName;
            if (runtimeAnimatorController != null && runtimeAnimatorController.mEvents.TryGetValue(stateName, out var e))
            {
                var owner = gameObject.GetComponent<MonoBehaviour>();
                if (owner != null) Engine.Schedule(e.time, owner, () => { if (CurrentState == stateName && gameObject.activeInHierarchy) gameObject.SendMessage(e.function); });
            }
        }
    }

    public sealed class AudioClip : Object
    {
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) => new AudioClip { name = name };
    }

    /// <summary>Plays nothing; keeps whether it is playing.</summary>
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Pause or Stop, even for a clip that does not loop; Unity's
        /// turns false when the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip c) { }
    }
}
