/*
 * Plays sounds for one named channel. It owns an agent GameObject, an emitter pool whose emitters
 * are parented under that agent, and a recycler. Play attaches the channel's volume multiplier to
 * the request, gets an emitter from the pool or else from the recycler, and tracks the resulting
 * handle in the active list. Mute, pause, resume, stop and volume changes walk a snapshot array of
 * that list, so a handle call that releases a handle during the loop does not break the
 * enumeration. Release returns the emitter to the pool and drops the handle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mosaic.Audios.Runtime.Core.Channels.Abstractions;
using Mosaic.Audios.Runtime.Core.Emitters.Abstractions;
using Mosaic.Audios.Runtime.Core.Handles;
using Mosaic.Audios.Runtime.Core.Handles.Abstractions;
using Mosaic.Audios.Runtime.Core.Requests.Abstractions;
using Mosaic.Audios.Runtime.Core.Requests.Options;
using Mosaic.Audios.Runtime.Core.Requests.Volume;
using Mosaic.Audios.Runtime.Core.Requests.Volume.Abstractions;
using PurrNet;
using UnityEngine;
using UnityEngine.Audio;

namespace Mosaic.Audios.Runtime.Core.Channels
{
    public class AudioChannel : IAudioChannel
    {
        public string Key { get; set; }
        public GameObject Agent { get; }

        private float _volume;
        public float Volume
        {
            get => _volume;
            // Raises OnVolumeChanged on every assignment, even when the value is unchanged.
            // MasterAudioChannel relies on this: it assigns a channel's volume to itself to push a
            // master change down.
            set
            {
                _volume = value;
                OnVolumeChanged?.Invoke();
            }
        }
        public event Action OnVolumeChanged;
        
        public bool IsMuted { get; private set; }

        public AudioMixerGroup MixerGroup { get; set; }

        /// <summary>
        /// Handles returned by Play that have not yet been released or recycled. The bulk
        /// operations read this list, and so does the recycler's search through GetActiveHandles.
        /// </summary>
        private readonly List<IAudioHandle> _activeHandles = new();
        private readonly IAudioEmitterPool _pool;
        private readonly IAudioEmitterRecycler _recycler;
        private readonly IVolumeMultiplier _volumeMultiplier;

        public AudioChannel(AudioChannelData data)
        {
            Key = data.Key;
            // This runs before UpdateVolume is subscribed at the end of the constructor, so the
            // assignment raises the event with no listeners.
            Volume = data.Volume;
            MixerGroup = data.MixerGroup;
            
            // Created before the pool, because Initialize fills the pool through OnCreate, which
            // parents each emitter under this agent's transform.
            Agent = new GameObject(data.Key);
            
            _recycler = new AudioEmitterRecycler(this);
            _pool = new AudioEmitterPool(this, data.PoolingData);
            _pool.Initialize();
            
            _volumeMultiplier = new ChannelVolumeMultiplier(this);
            // From here on, every Volume assignment pushes the new value to every active handle
            // through UpdateVolume.
            OnVolumeChanged += UpdateVolume;
        }

        public IAudioHandle Play(AudioRequest request)
        {
            // When the request comes through MasterAudioChannel, it already carries the master's
            // multiplier, so it ends up with both.
            request.SourceData.AddVolumeMultiplier(_volumeMultiplier);

            IAudioEmitter emitter = GetEmitter(request);

            // Neither the pool nor the recycler yielded an emitter, so the caller gets null and no
            // handle is tracked.
            if (emitter == null)
                return null;

            AudioHandle handle = new AudioHandle(emitter, request);
            _activeHandles.Add(handle);
            // A request started while the channel is muted starts muted through its handle, so
            // Unmute unmutes it and the request itself stays as it was.
            if (IsMuted && !handle.IsMuted)
                handle.Mute();
            return handle;
        }

        public void Release(IAudioHandle handle)
        {
            // The emitter goes back to the pool before the handle is forgotten. Remove does
            // nothing for a handle that is no longer in the list.
            _pool.Release(handle.Emitter);
            _activeHandles.Remove(handle);
        }

        public void Mute()
        {
            // The flag is set before the loop, so any handle that Play creates from now on is
            // muted there as well.
            IsMuted = true;
            
            IAudioHandle[] handlesToMute = _activeHandles.ToArray();
            foreach (IAudioHandle handle in handlesToMute)
            {
                handle.Mute();
            }
        }

        public void Unmute()
        {
            IsMuted = false;
            
            IAudioHandle[] handlesToUnmute = _activeHandles.ToArray();
            foreach (IAudioHandle handle in handlesToUnmute)
            {
                handle.Unmute();
            }
        }

        public void PauseAll()
        {
            IAudioHandle[] handlesToPause = _activeHandles.ToArray();
            foreach (IAudioHandle handle in handlesToPause)
            {
                handle.Pause();
            }
        }
        
        public void ResumeAll()
        {
            IAudioHandle[] handlesToResume = _activeHandles.ToArray();
            foreach (IAudioHandle handle in handlesToResume)
            {
                handle.Resume();
            }
        }

        public void StopAll()
        {
            IAudioHandle[] handlesToStop = _activeHandles.ToArray();
            foreach (IAudioHandle handle in handlesToStop)
            {
                handle.Stop();
            }
        }

        public void ForceStopAll()
        {
            IAudioHandle[] handlesToStop = _activeHandles.ToArray();
            foreach (IAudioHandle handle in handlesToStop)
            {
                handle.ForceStop();
            }
        }

        private void UpdateVolume()
        {
            IAudioHandle[] handlesToUpdate = _activeHandles.ToArray();
            foreach (IAudioHandle handle in handlesToUpdate)
            {
                handle.UpdateVolume();
            }
        }

        private IAudioEmitter GetEmitter(AudioRequest request)
        {
            IAudioEmitter emitter = null;
            
            // The bool result is ignored; playbackOptions is only read after a null check, so a
            // request without playback options simply has no PreferImmediate.
            request.Options.TryGetOptions(out AudioPlaybackOptions playbackOptions);
            // With PreferImmediate the pool is asked even when CanGet is false. For example, this
            // happens when all 10 emitters of a MaxPoolSize of 10 are in use.
            if (_pool.CanGet() || (playbackOptions != null && playbackOptions.PreferImmediate))
            {
                emitter = _pool.Get();
            }

            // When the pool gives nothing, an emitter is taken from a playing sound of equal or
            // lower priority, whose handle then leaves the active handles.
            if (emitter == null)
            {
                // The recycler searches this channel's handles through GetActiveHandles, so it
                // sees the list as it stands before the removal below.
                emitter = _recycler.RecycleEmitterForRequest(request);
                _activeHandles.RemoveAll(handle => handle.Emitter == emitter);
            }

            return emitter;
        }

        public IAudioHandle[] GetActiveHandles()
        {
            // Returns a copy, so callers can loop over it while handles are added or removed.
            return _activeHandles.ToArray();
        }

        public void Dispose()
        {
            // Disposes only the pool; this method does not destroy the agent GameObject.
            _pool.Dispose();
        }
    }
}
