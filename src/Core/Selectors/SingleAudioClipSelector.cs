/*
 * Always returns the one serialized clip, which is null if none was assigned.
 */
using System;
using Mosaic.Audios.Runtime.Core.Selectors.Abstractions;
using UnityEngine;

namespace Mosaic.Audios.Runtime.Core.Selectors
{
    [Serializable]
    public class SingleAudioClipSelector : IAudioClipSelector
    {
        [SerializeField] private AudioClip clip;

        public AudioClip Select()
        {
            return clip;
        }
    }
}
