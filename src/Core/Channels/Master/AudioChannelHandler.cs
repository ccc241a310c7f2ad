/*
 * Stores channels in a dictionary under the Key each has when added. A second channel with an
 * existing key is refused, and lookup and removal go by key. GetAllChannels copies the values, so
 * callers can add or remove channels while looping.
 */
using System.Collections.Generic;
using System.Linq;
using Mosaic.Audios.Runtime.Core.Channels.Abstractions;
using Mosaic.Audios.Runtime.Core.Channels.Master.Abstractions;

namespace Mosaic.Audios.Runtime.Core.Channels.Master
{
    public class AudioChannelHandler : IAudioChannelHandler
    {
        private readonly Dictionary<string, IAudioChannel> _channels = new();

        public bool AddChannel(IAudioChannel channel)
        {
            // The key is read only here; changing AudioChannel.Key later leaves the channel filed
            // under its old key.
            return _channels.TryAdd(channel.Key, channel);
        }

        public bool RemoveChannel(string channelKey)
        {
            return _channels.Remove(channelKey);
        }

        public bool TryGetChannel(string channelKey, out IAudioChannel channel)
        {
            return _channels.TryGetValue(channelKey, out channel);
        }

        public IAudioChannel[] GetAllChannels()
        {
            return _channels.Values.ToArray();
        }
    }
}
