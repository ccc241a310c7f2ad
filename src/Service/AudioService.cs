/*
 * Implements the audio service on top of a master channel. Playback, pausing, resuming and
 * stopping are all passed to the master, and the other channels are kept in the master's channel
 * handler. The library is built from the asset given to the constructor, and Dispose disposes only
 * the master.
 */
using System.Collections.Generic;
using Mosaic.Audios.Runtime.Core.Channels.Abstractions;
using Mosaic.Audios.Runtime.Core.Channels.Master.Abstractions;
using Mosaic.Audios.Runtime.Core.Handles.Abstractions;
using Mosaic.Audios.Runtime.Core.Requests.Abstractions;
using Mosaic.Audios.Runtime.ScriptableObjects;
using Mosaic.Audios.Runtime.Service.Abstractions;
using UnityEngine;

namespace Mosaic.Audios.Runtime.Service
{
    public class AudioService : IAudioService
    {
        public IMasterAudioChannel Master { get; private set; }
        
        public IAudioLibrary Library { get; private set; }
        
        public AudioService(IMasterAudioChannel masterAudioChannel, AudioLibraryAsset libraryAsset)
        {
            Master = masterAudioChannel;
            Library = new AudioLibrary(libraryAsset);
        }

        public bool AddChannel(IAudioChannel channel)
        {
            // On success, the new channel's agent is parented to the master's agent transform. A
            // rejected channel is only logged and false is returned, so AudioSystem goes on
            // registering the rest.
            var result = Master.ChannelHandler.AddChannel(channel);
            
            if (result)
                channel.Agent.transform.SetParent(Master.Agent.transform);
            else
                Debug.LogError($"[Audios] Cannot add channel {channel.Key} to AudioService.");

            return result;
        }

        public bool RemoveChannel(string channelKey)
        {
            return Master.ChannelHandler.RemoveChannel(channelKey);
        }

        public IAudioChannel GetChannel(string channelKey)
        {
            // The master's own key is matched first and returns the master itself. Any other key
            // must be in the handler, or KeyNotFoundException is thrown instead of returning null.
            if (Master.Key == channelKey)
                return Master;

            if (!Master.ChannelHandler.TryGetChannel(channelKey, out var channel))
                throw new KeyNotFoundException($"[Audios] Cannot find channel with key '{channelKey}'.");

            return channel;
        }

        public IAudioHandle Play(AudioRequest request)
        {
            return Master.Play(request);
        }

        public void PauseAll()
        {
            Master.PauseAll();
        }

        public void ResumeAll()
        {
            Master.ResumeAll();
        }

        public void StopAll()
        {
            Master.StopAll();
        }

        public void ForceStopAll()
        {
            Master.ForceStopAll();
        }

        public void Dispose()
        {
            Master.Dispose();
        }
    }
}
