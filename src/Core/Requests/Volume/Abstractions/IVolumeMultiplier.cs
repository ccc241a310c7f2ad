/*
 * Supplies one factor for a request's volume; channels attach theirs to each request they play.
 */
namespace Mosaic.Audios.Runtime.Core.Requests.Volume.Abstractions
{
    public interface IVolumeMultiplier
    {
        float GetVolumeMultiplier();
    }
}
