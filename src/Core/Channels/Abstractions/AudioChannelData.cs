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
        /// May be null after deserialization; the pool then takes the default pooling values.
        /// </summary>
        public AudioEmitterPoolingData PoolingData;
    }
}
