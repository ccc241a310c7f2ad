/*
 * Picks a clip at random with equal odds. Unity's integer Random.Range excludes its upper bound,
 * so indices run from 0 to Length−1, and an empty array gives null.
 */
using System;
using Mosaic.Audios.Runtime.Core.Selectors.Abstractions;
using UnityEngine;

namespace Mosaic.Audios.Runtime.Core.Selectors
{
    [Serializable]
    public class RandomAudioClipSelector : IAudioClipSelector
    {
        [SerializeField] private AudioClip[] audioClips;

        public AudioClip Select()
        {
            return audioClips.Length > 0 ? audioClips[UnityEngine.Random.Range(0, audioClips.Length)] : null;
        }
    }
}
