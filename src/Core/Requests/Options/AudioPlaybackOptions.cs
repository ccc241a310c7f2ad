/*
 * Serializable playback settings that an asset or builder attaches to a request. Clone copies the
 * filter, priority and PreferImmediate flag into a new instance.
 */
using System;
using Mosaic.Audios.Runtime.Core.Requests.Abstractions;

namespace Mosaic.Audios.Runtime.Core.Requests.Options
{
    [Serializable]
    public class AudioPlaybackOptions : IAudioOptions
    {
        public AudioFilter Filter = new();
        public int Priority;
        public bool PreferImmediate;

        public IAudioOptions Clone()
        {
            return new AudioPlaybackOptions() { Filter = Filter, Priority = Priority, PreferImmediate = PreferImmediate };
        }
    }
}
