using System;
using UnityEngine;

namespace Mosaic.Audios.Runtime.Core.Requests.Abstractions
{
    /// <summary>
    /// Shape and length of one volume fade.
    /// </summary>
    [Serializable]
    public class AudioTransitionData
    {
        public AnimationCurve Curve;
        /// <summary>
        /// In seconds; the fade coroutine skips its loop when this is zero or less and jumps
        /// straight to the final value.
        /// </summary>
        public float Duration = 1f;

        /// <summary>
        /// When true, the incoming fraction is treated as linear, and
        /// the resulting fraction will be logarithmic (for volume transitions)
        /// </summary>
        public bool LogarithmicFraction = true;
    }
}
