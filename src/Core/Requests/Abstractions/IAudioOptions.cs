/*
 * An option set stored on a request that can copy itself through Clone.
 */
namespace Mosaic.Audios.Runtime.Core.Requests.Abstractions
{
    public interface IAudioOptions
    {
        IAudioOptions Clone();
    }
}
