using System;
using UnityEngine.Audio;

namespace Mosaic.Audios.Runtime.Core.Channels.Abstractions
{
    [Serializable]
    public class AudioChannelData
    {
        public string Key = "AudioChannel";
        public float Volume = 1f;
        public AudioMixerGroup MixerGroup;
        /// <summary>
        /// May be null after deserialization; the channel reads its fields directly.
        /// </summary>
        public AudioEmitterPoolingData PoolingData;
    }
}
