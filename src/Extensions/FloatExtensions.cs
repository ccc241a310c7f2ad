using UnityEngine;

namespace Mosaic.Audios.Runtime.Extensions
{
    public static class FloatExtensions
    {
        // Converts a 0–1 slider value to a decibel value that AudioMixer uses
        public static float ToLogarithmicVolume(this float sliderValue)
        {
            // The floor of 0.0001 keeps Log10 finite at zero; 0 gives -80 dB, 1 gives 0 dB, 0.5
            // about -6 dB.
            return Mathf.Log10(Mathf.Max(sliderValue, 0.0001f)) * 20f;
        }

        /// <summary>
        /// Maps 0 to 0 and 1 to 1 on a log curve; 0.5 gives Log10(5.5), about 0.74.
        /// </summary>
        public static float ToLogarithmicFraction(this float fraction)
        {
            return Mathf.Log10(1f + 9f * fraction) / Mathf.Log10(10f);
        }
    }
}
