// Stand-in for the Unity engine: animation, effects, sound, camera and textures. Nothing is
// drawn or heard; the state is kept so the scripts run as in the engine.
using System.Collections.Generic;
using BigGustave;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        Dictionary<string, KeyValuePair<float, string>> clips = new Dictionary<string, KeyValuePair<float, string>>();
        string playing;
        float timeLeft;

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0f; }

        /// <summary>Plays the trigger's clip, if the scene gave it one, from its start.</summary>
        public void SetTrigger(string name)
        {
            if (!clips.ContainsKey(name)) return;
            playing = name;
            timeLeft = clips[name].Key;
        }

        /// <summary>For the scene setups: the clip a trigger plays, its length and the method its end event calls.</summary>
        public void AddClip(string trigger, float length, string eventMethod)
        {
            clips = new Dictionary<string, KeyValuePair<float, string>>(clips);
            clips[trigger] = new KeyValuePair<float, string>(length, eventMethod);
        }

        internal void Step(float dt)
        {
            if (playing == null || !enabled) return;
            timeLeft -= dt;
            if (timeLeft > 0) return;
            string method = clips[playing].Value;
            playing = null;
            if (method != null) EngineHost.SendMessage(gameObject, method);
        }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Always succeeds, and isPlaying never turns false again. Unity returns false when there
        /// is no clip to play and clears isPlaying when the clip ends.
        /// </summary>
        public bool Play() { isPlaying = true; return true; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Sets isPlaying even with no clip and never clears it. In Unity a source with no clip
        /// does not play, and isPlaying ends with the sound.
        /// </summary>
        public void Play() { isPlaying = true; }
    }

    public class SpriteRenderer : Component
    {
        public bool enabled = true;
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Material : Object
    {
        public Material(string name) { this.name = name; }
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in EngineHost.FindActive<Camera>())
                    if (c.enabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }
    }

    public class Texture2D : Object
    {
        Pixel[] pixels;
        public int width { get; private set; }
        public int height { get; private set; }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Pixel[width * height];
        }

        public byte[] EncodeToPNG()
        {
            PngBuilder builder = PngBuilder.Create(width, height, true);
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                    builder.SetPixel(pixels[y * width + x], x, y);
            return builder.Save();
        }

        /// <summary>Reads a PNG and takes its size; false when the bytes are no image.</summary>
        public bool LoadImage(byte[] data)
        {
            Png png;
            // Only PNG is read here. Unity's LoadImage also takes JPG data.
            try { png = Png.Open(data); }
            catch (System.Exception) { return false; }
            width = png.Width;
            height = png.Height;
            pixels = new Pixel[width * height];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                    pixels[y * width + x] = png.GetPixel(x, y);
            return true;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { texture = texture, rect = rect, name = texture == null ? "" : texture.name };
        }
    }
}
