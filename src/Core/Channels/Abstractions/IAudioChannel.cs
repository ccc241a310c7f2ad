/*
 * The contract for a named group of sounds. Play turns a request into a handle and Release gives
 * back that handle's emitter. The mute, pause, resume, stop and volume members act on all of the
 * channel's active handles as a group.
 */
using System;
using Mosaic.Audios.Runtime.Core.Handles.Abstractions;
using Mosaic.Audios.Runtime.Core.Requests.Abstractions;
using UnityEngine;
using UnityEngine.Audio;

namespace Mosaic.Audios.Runtime.Core.Channels.Abstractions
{
    public interface IAudioChannel
    {
        string Key { get; }
        GameObject Agent { get; }
        float Volume { get; set; }
        event Action OnVolumeChanged;
        bool IsMuted { get; }
        AudioMixerGroup MixerGroup { get; }
        
        /// <summary>
        /// May return null when no emitter can be found for the request, as AudioChannel does.
        /// </summary>
        IAudioHandle Play(AudioRequest request);
        void Release(IAudioHandle handle);
        void Mute();
        void Unmute();
        void PauseAll();
        void ResumeAll();
        void StopAll();
        void ForceStopAll();
        IAudioHandle[] GetActiveHandles();
        void Dispose();
    }
}
