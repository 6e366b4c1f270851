// Stand-in for the Unity engine: animation clips, sound, text meshes and renderers. Nothing is drawn
// or heard: what starts is recorded for the host to print.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum WrapMode { Loop, ClampForever }

    public enum PlayMode { StopSameLayer, StopAll }

    public class AnimationState
    {
        public string name;
        public float speed = 1;
        public WrapMode wrapMode;
        public int layer;
        internal bool playing;
    }

    public class Animation : Behaviour, IEnumerable
    {
        private List<AnimationState> states = new List<AnimationState>();

        /// <summary>Adds a clip by name, as the scene holds it.</summary>
        public void AddClip(string clipName)
        {
            states.Add(new AnimationState { name = clipName });
        }

        public AnimationState this[string clipName]
        {
            get { return states.FirstOrDefault(s => s.name == clipName); }
        }

        public void Play(string clipName)
        {
            CrossFade(clipName, 0, PlayMode.StopSameLayer);
        }

        /// <summary>
        /// fadeLength is ignored and the switch is immediate, whereas Unity blends the clips over
        /// that time.
        /// </summary>
        public void CrossFade(string clipName, float fadeLength, PlayMode mode)
        {
            // An unknown clip name ends in a NullReferenceException below, whereas Unity does not
            // throw for a missing clip.
            var state = this[clipName];
            foreach (var s in states.Where(s => mode == PlayMode.StopAll || s.layer == state.layer)) s.playing = false;
            state.playing = true;
            Host.Record(gameObject.path, "plays " + clipName);
        }

        public void Stop()
        {
            foreach (var s in states) s.playing = false;
        }

        public IEnumerator GetEnumerator() { return states.GetEnumerator(); }

        internal override void Copied()
        {
            states = states.Select(s => new AnimationState { name = s.name, speed = s.speed, wrapMode = s.wrapMode, layer = s.layer }).ToList();
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public bool playOnAwake, loop;
        public float volume = 1;
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Host.Record("sound", clip == null ? "(no clip)" : clip.name);
        }

        public void Stop()
        {
            if (isPlaying && loop) Host.Record("sound", "stopped " + clip.name);
            isPlaying = false;
        }
    }

    public static class Resources
    {
        /// <summary>Loads Resources/path.* shipped beside the program; only sounds are kept there.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            // The type argument is ignored and any match becomes an AudioClip; Unity loads only
            // the requested type.
            var folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            var file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            return file == null ? null : new AudioClip { name = Path.GetFileNameWithoutExtension(file) };
        }
    }

    public class TextMesh : Component
    {
        private string shown;

        public string text
        {
            get { return shown; }
            set { shown = value; Host.Record(gameObject.path, "\"" + value + "\""); }
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }
}
