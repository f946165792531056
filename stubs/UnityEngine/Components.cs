// Stand-in for Unity's audio, animation, lights, renderers, materials and textures: each keeps the
// state the scripts set (clip playing, animator state and parameters, colours, textures, enabled)
// and prints what a player would hear or see. Nothing is drawn and nothing sounds.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length = 1f;
        public AudioClip(string name) { this.name = name; }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        bool playing, paused;
        float startedAt;

        /// <summary>
        /// Pitch is ignored, and Play without a clip still counts as playing. Here playing means
        /// started, not paused, and either looping, clipless or within clip.length unscaled seconds
        /// of Play. In Unity, pitch sets the playback speed and a source without a clip doesn't
        /// play.
        /// </summary>
        public bool isPlaying
        {
            get
            {
                if (!playing || paused) return false;
                if (loop || clip == null) return true;
                return Time.unscaledTime - startedAt < clip.length;
            }
        }

        public void Play()
        {
            playing = true;
            paused = false;
            startedAt = Time.unscaledTime;
            Engine.Print("[sound] " + name + ": " + (clip != null ? clip.name : "(no clip)") + (loop ? " (loop)" : ""));
        }
        public void Stop()
        {
            if (playing) Engine.Print("[sound stop] " + name + ": " + (clip != null ? clip.name : "(no clip)"));
            playing = false;
            paused = false;
        }
        public void Pause() { paused = true; }
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        public string state = "";
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        readonly HashSet<string> triggers = new HashSet<string>();

        void Show(string what) { Engine.Print("[anim] " + name + ": " + what); }

        public void Play(string stateName)
        {
            state = stateName;
            Show(stateName);
        }
        public void SetTrigger(string n) { triggers.Add(n); Show("trigger " + n); }
        public void ResetTrigger(string n) { triggers.Remove(n); }
        public void SetInteger(string n, int v) { parameters[n] = v; Show(n + " = " + v); }
        public string Describe()
        {
            return state + (parameters.Count > 0 ? " " + string.Join(" ", parameters.Select(p => p.Key + "=" + p.Value)) : "")
                + (triggers.Count > 0 ? " triggers: " + string.Join(",", triggers) : "");
        }
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1f;
    }

    public class Texture : Object
    {
        public Texture() { }
        public Texture(string name) { this.name = name; }
    }

    public class Texture2D : Texture
    {
        public int width;
        readonly Color[] pixels;
        public Texture2D(int width, int height)
        {
            this.width = width;
            pixels = new Color[width * height];
        }
        public void SetPixel(int x, int y, Color c) { pixels[y * width + x] = c; }
        /// <summary>
        /// Does nothing here; in Unity it uploads the set pixels to the GPU.
        /// </summary>
        public void Apply() { }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    /// <summary>Immediate-mode drawing: nothing is drawn.</summary>
    public static class GUI
    {
        public static void DrawTexture(Rect position, Texture image) { }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Material(string name) { this.name = name; }

        public void SetColor(string n, Color c) { props[n] = c; }
        public void SetTexture(string n, Texture t) { props[n] = t; }
        public void EnableKeyword(string k) { props["keyword " + k] = true; }
        public string Describe()
        {
            return name + " {" + string.Join(", ", props.Select(p => p.Key + ": " + (p.Value is Object o ? o.name : p.Value))) + "}";
        }
    }

    public class Renderer : Component
    {
        public Material[] sharedMaterials = { new Material("material") };
        /// <summary>
        /// Returns and replaces the shared first material; Unity's material getter instead gives
        /// this renderer its own copy.
        /// </summary>
        public Material material { get { return sharedMaterials[0]; } set { sharedMaterials[0] = value; } }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class ParticleSystem : Component
    {
        public void Play() { Engine.Print("[particles] " + name + ": play"); }
    }
}

namespace UnityEngine
{
    public enum AudioReverbPreset { Off, Generic, PaddedCell, Concerthall, Hallway, StoneCorridor }

    public class AudioReverbZone : Behaviour
    {
        public AudioReverbPreset reverbPreset = AudioReverbPreset.Generic;
    }
}
