/*
 * Returns the serialized clips in order and wraps around, so with three clips the calls return
 * indices 0, 1, 2, 0. A null or empty array gives null.
 */
using System;
using Mosaic.Audios.Runtime.Core.Selectors.Abstractions;
using UnityEngine;

namespace Mosaic.Audios.Runtime.Core.Selectors
{
    [Serializable]
    public class QueueAudioClipSelector : IAudioClipSelector
    {
        [SerializeField] private AudioClip[] audioClips;

        private int index;

        public AudioClip Select()
        {
            if (audioClips == null || audioClips.Length == 0)
                return null;

            var clip = audioClips[index];
            index = (index + 1) % audioClips.Length;
            return clip;
        }
    }
}
