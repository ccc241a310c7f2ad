/*
 * Supplies a fixed multiplier set at construction; for example, a multiplier of 0.5 returns 0.5 on
 * every call.
 */
using Mosaic.Audios.Runtime.Core.Requests.Volume.Abstractions;

namespace Mosaic.Audios.Runtime.Core.Requests.Volume
{
    public class ConstantVolumeMultiplier : IVolumeMultiplier
    {
        private readonly float _multiplier;

        public ConstantVolumeMultiplier(float multiplier)
        {
            _multiplier = multiplier;
        }

        public float GetVolumeMultiplier() => _multiplier;
    }
}
