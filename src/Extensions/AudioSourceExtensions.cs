/*
 * Copies a request onto a Unity AudioSource: the clip, the mixer output, each SourceData setting
 * and the position.
 */
using Mosaic.Audios.Runtime.Core.Requests.Abstractions;
using UnityEngine;

namespace Mosaic.Audios.Runtime.Extensions
{
    public static class AudioSourceExtensions
    {
        public static void ApplyRequest(this AudioSource source, AudioRequest request)
        {
            // This method does not start playback; the caller must still call Play on the source.
            source.clip = request.Clip;
            source.outputAudioMixerGroup = request.MixerGroup;

            var data = request.SourceData;

            source.loop = data.Loop;
            source.playOnAwake = data.PlayOnAwake;
            source.mute = data.Mute;
            source.bypassEffects = data.BypassEffects;
            source.bypassListenerEffects = data.BypassListenerEffects;
            source.bypassReverbZones = data.BypassReverbZones;
            source.priority = data.Priority;

            // The volume comes from GetEffectiveVolume rather than from the BaseVolume that
            // WithVolume sets, so the two values can differ.
            source.volume = data.GetEffectiveVolume();
            source.pitch = data.Pitch;
            source.panStereo = data.PanStereo;
            source.spatialBlend = data.SpatialBlend;
            source.reverbZoneMix = data.ReverbZoneMix;
            source.dopplerLevel = data.DopplerLevel;
            source.spread = data.Spread;
            source.minDistance = data.MinDistance;
            source.maxDistance = data.MaxDistance;
            source.ignoreListenerVolume = data.IgnoreListenerVolume;
            source.ignoreListenerPause = data.IgnoreListenerPause;
            source.rolloffMode = data.RolloffMode;

            // Setting the position moves the whole GameObject that carries the source, together
            // with anything else on that transform.
            source.transform.position = data.Position;
        }
    }
}
