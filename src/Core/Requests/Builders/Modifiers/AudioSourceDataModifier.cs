/*
 * Provides chainable setters that each write one field into the SourceData of a request shared
 * with a builder; none of them checks or clamps its value. A setting made after FromAsset
 * overrides the asset's value. Calling FromAsset afterwards replaces SourceData with a new copy of
 * the asset's data, and these settings are lost, because every setter reads _request.SourceData
 * anew.
 */
using Mosaic.Audios.Runtime.Core.Requests.Abstractions;
using UnityEngine;

namespace Mosaic.Audios.Runtime.Core.Requests.Builders.Modifiers
{
    public class AudioSourceDataModifier
    {
        private readonly AudioRequest _request;

        public AudioSourceDataModifier(AudioRequest request)
        {
            _request = request;
        }

        public AudioSourceDataModifier WithLoop(bool loop)
        {
            _request.SourceData.Loop = loop;
            return this;
        }

        public AudioSourceDataModifier WithPlayOnAwake(bool value)
        {
            _request.SourceData.PlayOnAwake = value;
            return this;
        }

        public AudioSourceDataModifier WithMute(bool value)
        {
            _request.SourceData.Mute = value;
            return this;
        }

        public AudioSourceDataModifier WithBypassEffects(bool value)
        {
            _request.SourceData.BypassEffects = value;
            return this;
        }

        public AudioSourceDataModifier WithBypassListenerEffects(bool value)
        {
            _request.SourceData.BypassListenerEffects = value;
            return this;
        }

        public AudioSourceDataModifier WithBypassReverbZones(bool value)
        {
            _request.SourceData.BypassReverbZones = value;
            return this;
        }

        /// <summary>
        /// This is Unity's AudioSource priority, where 0 is the highest and 256 the lowest.
        /// </summary>
        public AudioSourceDataModifier WithPriority(int value)
        {
            _request.SourceData.Priority = value;
            return this;
        }

        /// <summary>
        /// This sets BaseVolume, not the final level. ApplyRequest gives the AudioSource the value
        /// of GetEffectiveVolume() instead, so the played volume can differ from this one.
        /// </summary>
        public AudioSourceDataModifier WithVolume(float value)
        {
            _request.SourceData.BaseVolume = value;
            return this;
        }

        public AudioSourceDataModifier WithPitch(float value)
        {
            _request.SourceData.Pitch = value;
            return this;
        }

        public AudioSourceDataModifier WithPanStereo(float value)
        {
            _request.SourceData.PanStereo = value;
            return this;
        }

        /// <summary>
        /// Unity treats a spatial blend of 0 as fully 2D and 1 as fully 3D.
        /// </summary>
        public AudioSourceDataModifier WithSpatialBlend(float value)
        {
            _request.SourceData.SpatialBlend = value;
            return this;
        }

        public AudioSourceDataModifier WithReverbZoneMix(float value)
        {
            _request.SourceData.ReverbZoneMix = value;
            return this;
        }

        public AudioSourceDataModifier WithDopplerLevel(float value)
        {
            _request.SourceData.DopplerLevel = value;
            return this;
        }

        public AudioSourceDataModifier WithSpread(float value)
        {
            _request.SourceData.Spread = value;
            return this;
        }

        public AudioSourceDataModifier WithMinDistance(float value)
        {
            _request.SourceData.MinDistance = value;
            return this;
        }

        public AudioSourceDataModifier WithMaxDistance(float value)
        {
            _request.SourceData.MaxDistance = value;
            return this;
        }

        public AudioSourceDataModifier WithIgnoreListenerVolume(bool value)
        {
            _request.SourceData.IgnoreListenerVolume = value;
            return this;
        }

        /// <summary>
        /// When this is true, Unity keeps the source playing while AudioListener.pause is set.
        /// </summary>
        public AudioSourceDataModifier WithIgnoreListenerPause(bool value)
        {
            _request.SourceData.IgnoreListenerPause = value;
            return this;
        }

        public AudioSourceDataModifier WithRolloffMode(AudioRolloffMode mode)
        {
            _request.SourceData.RolloffMode = mode;
            return this;
        }

        /// <summary>
        /// ApplyRequest writes this to the source's transform.position, so it is a world-space
        /// position.
        /// </summary>
        public AudioSourceDataModifier WithPosition(Vector3 position)
        {
            _request.SourceData.Position = position;
            return this;
        }
    }
}
