/*
 * Sits above the named channels. It routes each request to the channel named by its ChannelKey and
 * passes every bulk call on to all registered channels. It owns an agent GameObject that is kept
 * across scene loads, and a volume multiplier that Play adds to each request before the target
 * channel adds its own. A master volume change reaches handles indirectly: UpdateVolume reassigns
 * each channel's volume to itself, and that channel's setter then refreshes its handles. Channels
 * must be registered through ChannelHandler before requests can target them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mosaic.Audios.Runtime.Core.Channels.Abstractions;
using Mosaic.Audios.Runtime.Core.Channels.Master.Abstractions;
using Mosaic.Audios.Runtime.Core.Handles.Abstractions;
using Mosaic.Audios.Runtime.Core.Requests.Abstractions;
using Mosaic.Audios.Runtime.Core.Requests.Volume;
using Mosaic.Audios.Runtime.Core.Requests.Volume.Abstractions;
using PurrNet;
using UnityEngine;
using UnityEngine.Audio;

namespace Mosaic.Audios.Runtime.Core.Channels.Master
{
    public class MasterAudioChannel : IMasterAudioChannel
    {
        public string Key { get; }
        public GameObject Agent { get; }
        
        private float _volume;
        public float Volume
        {
            get => _volume;
            set
            {
                _volume = value;
                OnVolumeChanged?.Invoke();
            }
        }
        public event Action OnVolumeChanged;
        
        public bool IsMuted { get; private set; }
        public AudioMixerGroup MixerGroup { get; private set; }
        /// <summary>
        /// Created once in the constructor; only the channels registered here are reached by Play,
        /// Release and the bulk calls.
        /// </summary>
        public IAudioChannelHandler ChannelHandler { get; private set; }

        private readonly IVolumeMultiplier _volumeMultiplier;

        public MasterAudioChannel(MasterAudioChannelData data)
        {
            Key = data.Key;
            // This runs before UpdateVolume is subscribed below, so the assignment notifies no
            // one.
            Volume = data.Volume;
            MixerGroup = data.MixerGroup;
            
            Agent = new GameObject(data.Key);
            // Keeps the master agent, and anything parented under it, alive when scenes change.
            UnityProxy.DontDestroyOnLoad(Agent);

            ChannelHandler = new AudioChannelHandler();
            _volumeMultiplier = new ChannelVolumeMultiplier(this);
            OnVolumeChanged += UpdateVolume;
        }

        public IAudioHandle Play(AudioRequest request)
        {
            // A request that names the master itself is rejected, since the master has no pool or
            // emitters to play it.
            if (request.ChannelKey == Key)
                throw new ArgumentException($"[Audios] Cannot target the Master channel when playing audio. Audio Key: '{request.Key}'");

            // An unknown key throws, whereas a channel with no free emitter returns null.
            if (!ChannelHandler.TryGetChannel(request.ChannelKey, out IAudioChannel channel))
                throw new ArgumentException($"[Audios] Channel with key '{request.ChannelKey}' does not exist. Audio Key: '{request.Key}'");
            
            // Added only after both checks pass, so a rejected request is never left carrying the
            // master's multiplier.
            request.SourceData.AddVolumeMultiplier(_volumeMultiplier);
            // May still return null when the target channel finds no emitter.
            return channel.Play(request);
        }

        public void Release(IAudioHandle handle)
        {
            // Routing goes by the request's ChannelKey, so the handle returns to the channel
            // registered under that key now.
            AudioRequest request = handle.Request;
            if (request.ChannelKey == Key)
                throw new Exception($"[Audios] The Master channel cannot release an audio handle. Something is wrong here. Audio Key: {request.Key}");

            if (!ChannelHandler.TryGetChannel(request.ChannelKey, out IAudioChannel channel))
                throw new ArgumentException($"[Audios] Channel with key '{request.ChannelKey}' does not exist. Audio Key: '{request.Key}'");

            channel.Release(handle);
        }

        public void Mute()
        {
            // Muting each channel sets that channel's own flag, so a request played on any channel
            // afterwards starts muted there.
            IsMuted = true;
            IAudioChannel[] allChannels = ChannelHandler.GetAllChannels();
            foreach (IAudioChannel channel in allChannels)
            {
                channel.Mute();
            }
        }

        public void Unmute()
        {
            // Unmutes every channel, including one that was muted on its own before the master
            // was.
            IsMuted = false;
            IAudioChannel[] allChannels = ChannelHandler.GetAllChannels();
            foreach (IAudioChannel channel in allChannels)
            {
                channel.Unmute();
            }
        }

        public void PauseAll()
        {
            IAudioChannel[] allChannels = ChannelHandler.GetAllChannels();
            foreach (IAudioChannel channel in allChannels)
            {
                channel.PauseAll();
            }
        }
        
        public void ResumeAll()
        {
            IAudioChannel[] allChannels = ChannelHandler.GetAllChannels();
            foreach (IAudioChannel channel in allChannels)
            {
                channel.ResumeAll();
            }
        }

        public void StopAll()
        {
            IAudioChannel[] allChannels = ChannelHandler.GetAllChannels();
            foreach (IAudioChannel channel in allChannels)
            {
                channel.StopAll();
            }
        }

        public void ForceStopAll()
        {
            IAudioChannel[] allChannels = ChannelHandler.GetAllChannels();
            foreach (IAudioChannel channel in allChannels)
            {
                channel.ForceStopAll();
            }
        }

        private void UpdateVolume()
        {
            IAudioChannel[] channels = ChannelHandler.GetAllChannels();
            foreach (IAudioChannel channel in channels)
            {
                // The self-assignment is not a no-op: the channel's setter raises OnVolumeChanged,
                // so its handles run UpdateVolume after the master change.
                channel.Volume = channel.Volume;
            }
        }

        public IAudioHandle[] GetActiveHandles()
        {
            // The master has no handles of its own; the result joins the channels' copies in
            // registry order.
            IAudioChannel[] channels = ChannelHandler.GetAllChannels();
            List<IAudioHandle> handles = new();
            foreach (IAudioChannel channel in channels)
            {
                handles.AddRange(channel.GetActiveHandles());
            }
            
            return handles.ToArray();
        }

        /// <summary>
        /// Disposes the sub-channels but does not remove them from the handler, then destroys the
        /// persistent agent with the channel agents under it.
        /// </summary>
        public void Dispose()
        {
            IAudioChannel[] allChannels = ChannelHandler.GetAllChannels();
            foreach (IAudioChannel channel in allChannels)
            {
                channel.Dispose();
            }

            UnityProxy.Destroy(Agent);
        }
    }
}
