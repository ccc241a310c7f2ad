/*
 * Supplies a channel's current Volume as a multiplier. It reads the volume on every call, so later
 * changes to the channel are reflected.
 */
using Mosaic.Audios.Runtime.Core.Channels.Abstractions;
using Mosaic.Audios.Runtime.Core.Requests.Volume.Abstractions;

namespace Mosaic.Audios.Runtime.Core.Requests.Volume
{
    public class ChannelVolumeMultiplier : IVolumeMultiplier
    {
        private readonly IAudioChannel _channel;

        public ChannelVolumeMultiplier(IAudioChannel channel)
        {
            _channel = channel;
        }
        
        public float GetVolumeMultiplier()
        {
            return _channel.Volume;
        }
    }
}
