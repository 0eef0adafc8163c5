// Stand-in for Unity's audio, rendering and animation components and assets: AudioClip, AudioSource, AudioListener,
// Animator, Animation, ParticleSystem, Renderer (SpriteRenderer, MeshRenderer, LineRenderer, TrailRenderer),
// TextMesh, Sprite and Texture2D. They keep the state the scripts set; sounds played are printed.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public static class AudioListener
    {
        // 0 mutes every sound.
        public static float volume { get; set; } = 1f;
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            if (CanPlay(clip) && clip != null) Heard(clip);
        }

        // Plays the source's own clip (its line is printed once).
        public void Play()
        {
            if (CanPlay(clip) && clip != null) Heard(clip);
        }

        // Nothing goes on sounding after the printed line: there is nothing to stop.
        public void Stop() { }

        bool CanPlay(AudioClip clip)
        {
            if (enabled && gameObject.activeInHierarchy) return true;
            Engine.Print("sound " + clip?.name + " not played: the source is disabled or inactive");
            return false;
        }

        static void Heard(AudioClip clip)
        {
            if (AudioListener.volume > 0f) Engine.Print("sound: " + clip.name);
        }
    }

    public sealed class Animator : Behaviour
    {
        Dictionary<string, int> integers = new Dictionary<string, int>();
        HashSet<string> triggers = new HashSet<string>();

        public void SetInteger(string name, int value) => integers[name] = value;
        public int GetInteger(string name) => integers.TryGetValue(name, out int v) ? v : 0;
        public void SetTrigger(string name) => triggers.Add(name);
        // As Unity's: a trigger stays set until a transition (here the scene's stand-in clip) takes it.
        public bool GetBool(string name) => triggers.Contains(name);
        public void ResetTrigger(string name) => triggers.Remove(name);

        internal override void AfterCopy()
        {
            integers = new Dictionary<string, int>(integers);
            triggers = new HashSet<string>(triggers);
        }
    }

    public sealed class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public string sortingLayerName { get; set; } = "Default";
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
    }

    // Added with a TextMesh, as Unity's TextMesh requires it.
    public sealed class MeshRenderer : Renderer
    {
    }

    public sealed class LineRenderer : Renderer
    {
        // The two ends of the line (Unity's default position count).
        readonly Vector3[] positions = { new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 1f) };

        public void SetPosition(int index, Vector3 position) => positions[index] = position;
    }

    public sealed class TrailRenderer : Renderer
    {
        public Color startColor { get; set; } = new Color(1f, 1f, 1f, 1f);
        public Color endColor { get; set; } = new Color(1f, 1f, 1f, 1f);
    }

    public sealed class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
        public int fontSize { get; set; }
    }

    // A placeholder picture: a name and a texture of a plain size.
    public sealed class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
            texture = new Texture2D(100, 100) { name = name };
        }

        public Texture2D texture { get; }
    }

    public sealed class Texture2D : Object
    {
        internal Texture2D(int width, int height) { this.width = width; this.height = height; }

        public int width { get; }
        public int height { get; }
    }
}
