/*
 * Picks a clip with odds proportional to its weight. It scales Random.value by the total weight
 * and walks a running sum. For example, weights 1 and 3 give a total of 4, so a value of 0.3
 * becomes 1.2, which exceeds the first sum of 1 and returns the second clip.
 */
using System;
using System.Linq;
using Mosaic.Audios.Runtime.Core.Selectors.Abstractions;
using UnityEngine;

namespace Mosaic.Audios.Runtime.Core.Selectors
{
    [Serializable]
    public class WeightedRandomAudioClipSelector : IAudioClipSelector
    {
        [SerializeField] private WeightedAudioClip[] audioClips;

        public AudioClip Select()
        {
            if (audioClips == null || audioClips.Length == 0)
                return null;

            var totalWeight = audioClips.Sum(clip => clip.Weight);
            var randomValue = UnityEngine.Random.value * totalWeight;

            var cumulative = 0f;

            foreach (var audioClip in audioClips)
            {
                cumulative += audioClip.Weight;

                if (randomValue <= cumulative)
                    return audioClip.AudioClip;
            }

            return audioClips[^1].AudioClip;
        }
    }
}
