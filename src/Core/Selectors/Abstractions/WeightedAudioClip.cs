/*
 * Pairs a clip with its relative weight for weighted random selection.
 */
using System;
using UnityEngine;

namespace Mosaic.Audios.Runtime.Core.Selectors.Abstractions
{
    [Serializable]
    public class WeightedAudioClip
    {
        public float Weight;
        public AudioClip AudioClip;
    }
}
