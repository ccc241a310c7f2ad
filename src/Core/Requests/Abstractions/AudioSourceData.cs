/*
 * Holds the settings a request applies to an AudioSource, plus volume multipliers that scale
 * BaseVolume at read time. Handles and transitions read GetEffectiveVolume, so adding or removing
 * a multiplier changes the volume on the next read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mosaic.Audios.Runtime.Core.Requests.Volume.Abstractions;
using UnityEngine;

namespace Mosaic.Audios.Runtime.Core.Requests.Abstractions
{
    [Serializable]
    public class AudioSourceData
    {
        /// <summary>
        /// Private without SerializeField, so Unity does not serialize it and multipliers exist
        /// only at runtime.
        /// </summary>
        private readonly List<IVolumeMultiplier> _volumeMultipliers = new();

        public bool Loop;
        public bool PlayOnAwake;
        public bool Mute;
        public bool BypassEffects;
        public bool BypassListenerEffects;
        public bool BypassReverbZones;
        public int Priority = 128;
        public float BaseVolume = 1;
        public float Pitch = 1;
        public float PanStereo;
        public float SpatialBlend;
        public float ReverbZoneMix = 1;
        public float DopplerLevel = 1;
        public float Spread;
        public float MinDistance = 1;
        public float MaxDistance = 500;
        public bool IgnoreListenerVolume;
        public bool IgnoreListenerPause;
        public AudioRolloffMode RolloffMode;
        public Vector3 Position = Vector3.zero;

        public AudioSourceData()
        {
        }

        /// <summary>
        /// Copies the plain settings only; the copy starts with no volume multipliers.
        /// </summary>
        public AudioSourceData(AudioSourceData other)
        {
            Loop = other.Loop;
            PlayOnAwake = other.PlayOnAwake;
            Mute = other.Mute;
            BypassEffects = other.BypassEffects;
            BypassListenerEffects = other.BypassListenerEffects;
            BypassReverbZones = other.BypassReverbZones;
            Priority = other.Priority;
            BaseVolume = other.BaseVolume;
            Pitch = other.Pitch;
            PanStereo = other.PanStereo;
            SpatialBlend = other.SpatialBlend;
            ReverbZoneMix = other.ReverbZoneMix;
            DopplerLevel = other.DopplerLevel;
            Spread = other.Spread;
            MinDistance = other.MinDistance;
            MaxDistance = other.MaxDistance;
            IgnoreListenerVolume = other.IgnoreListenerVolume;
            IgnoreListenerPause = other.IgnoreListenerPause;
            RolloffMode = other.RolloffMode;
            Position = other.Position;
        }

        public void AddVolumeMultiplier(IVolumeMultiplier modifier)
        {
            // The same multiplier is added once, so it never scales the volume twice.
            if (!_volumeMultipliers.Contains(modifier))
            {
                _volumeMultipliers.Add(modifier);
            }
        }

        public void RemoveVolumeMultiplier(IVolumeMultiplier modifier)
        {
            // Removing one that is not in the list does nothing.
            _volumeMultipliers.Remove(modifier);
        }

        public float GetEffectiveVolume()
        {
            // Multiplies BaseVolume by every multiplier's current value: base 0.8 with multipliers
            // 0.5 and 0.5 gives 0.2, and with none it returns BaseVolume.
            return _volumeMultipliers.Aggregate(BaseVolume, (current, modifier) => current * modifier.GetVolumeMultiplier());
        }
    }
}
