// Stand-in for the Unity engine (UnityEngine, UnityEngine.Audio): audio sources and clips. Nothing
// is heard; a playing source only advances its time, frame by frame.
using UnityEngine.Audio;

namespace UnityEngine
{
    public enum AudioRolloffMode
    {
        Logarithmic,
        Linear,
        Custom
    }

    public sealed class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = lengthSamples / (float)frequency };
        }
    }

    public sealed class AudioSource : Component
    {
        private bool _paused;

        public AudioSource()
        {
            EngineLoop.Register(this);
        }

        public AudioClip clip { get; set; }
        public AudioMixerGroup outputAudioMixerGroup { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool mute { get; set; }
        public bool bypassEffects { get; set; }
        public bool bypassListenerEffects { get; set; }
        public bool bypassReverbZones { get; set; }
        public int priority { get; set; } = 128;
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public float panStereo { get; set; }
        public float spatialBlend { get; set; }
        public float reverbZoneMix { get; set; } = 1f;
        public float dopplerLevel { get; set; } = 1f;
        public float spread { get; set; }
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;
        public bool ignoreListenerVolume { get; set; }
        public bool ignoreListenerPause { get; set; }
        public AudioRolloffMode rolloffMode { get; set; }

        /// <summary>
        /// Position in the clip, in seconds.
        /// </summary>
        public float time { get; set; }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            _paused = false;
            isPlaying = clip;
        }

        public void Stop()
        {
            isPlaying = false;
            _paused = false;
            time = 0f;
        }

        public void Pause()
        {
            if (!isPlaying) return;
            isPlaying = false;
            _paused = true;
        }

        public void UnPause()
        {
            if (!_paused) return;
            _paused = false;
            isPlaying = true;
        }

        /// <summary>
        /// Time runs at the pitch; at the clip's end the source stops, or wraps when it loops.
        /// </summary>
        internal void Advance(float deltaTime)
        {
            // Here a clip's time moves only when the loop calls Advance, by frame time × pitch. In
            // Unity, playback runs on the audio clock whatever the frame rate does.
            if (!isPlaying || !clip) return;
            time += deltaTime * pitch;
            if (time < clip.length) return;
            if (loop)
                time %= clip.length;
            else
                Stop();
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object
    {
    }
}
