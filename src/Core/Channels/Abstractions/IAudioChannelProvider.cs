/*
 * A single-method source of an IAudioChannel that hides how the channel is built or chosen.
 */
namespace Mosaic.Audios.Runtime.Core.Channels.Abstractions
{
    public interface IAudioChannelProvider
    {
        IAudioChannel Provide();
    }
}
