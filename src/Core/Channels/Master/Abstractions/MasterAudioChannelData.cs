/*
 * Serializable settings for the master channel; there is no pooling data, since the master plays
 * nothing through emitters of its own.
 */
using System;
using UnityEngine.Audio;

namespace Mosaic.Audios.Runtime.Core.Channels.Master.Abstractions
{
    [Serializable]
    public class MasterAudioChannelData
    {
        public string Key = "Master";
        public float Volume = 1f;
        public AudioMixerGroup MixerGroup;
    }
}
