/*
 * Bundles everything one play needs: keys, mixer group, clip, source settings, tags, options and
 * behaviors, each sub-object created so none starts null.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;

namespace Mosaic.Audios.Runtime.Core.Requests.Abstractions
{
    [Serializable]
    public class AudioRequest
    {
        public string Key = "";
        public string ChannelKey = "";
        public AudioMixerGroup MixerGroup;
        public AudioClip Clip;

        public AudioSourceData SourceData = new();
        public AudioTags Tags = new();
        public AudioOptions Options = new();
        public AudioBehaviors Behaviors = new();
    }
}
