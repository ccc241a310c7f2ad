/*
 * Serializable fade settings with crossfading on by default. Clone makes a new object with the
 * same Crossfade and Filter values.
 */
using System;
using Mosaic.Audios.Runtime.Core.Requests.Abstractions;

namespace Mosaic.Audios.Runtime.Core.Requests.Options
{
    [Serializable]
    public class AudioFadeOptions : IAudioOptions
    {
        public bool Crossfade = true;
        public AudioFilter Filter = new();
        
        public IAudioOptions Clone()
        {
            return new AudioFadeOptions() { Crossfade = Crossfade, Filter = Filter };
        }
    }
}
