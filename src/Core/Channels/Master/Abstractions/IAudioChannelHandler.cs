/*
 * A registry of channels by key. Add and remove report success as a bool, and AudioChannelHandler
 * refuses a duplicate key.
 */
using Mosaic.Audios.Runtime.Core.Channels.Abstractions;

namespace Mosaic.Audios.Runtime.Core.Channels.Master.Abstractions
{
    public interface IAudioChannelHandler
    {
        bool AddChannel(IAudioChannel channel);
        bool RemoveChannel(string channelKey);
        bool TryGetChannel(string channelKey, out IAudioChannel channel);
        IAudioChannel[] GetAllChannels();
    }
}
