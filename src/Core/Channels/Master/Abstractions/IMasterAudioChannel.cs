/*
 * A channel that also holds the registry of the channels it routes to and controls.
 */
using Mosaic.Audios.Runtime.Core.Channels.Abstractions;

namespace Mosaic.Audios.Runtime.Core.Channels.Master.Abstractions
{
    public interface IMasterAudioChannel : IAudioChannel
    {
        IAudioChannelHandler ChannelHandler { get; }
    }
}
