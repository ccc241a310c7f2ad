/*
 * Takes an emitter away from a playing sound so that a new request can use it when the pool has
 * none.
 */
using Mosaic.Audios.Runtime.Core.Emitters.Abstractions;
using Mosaic.Audios.Runtime.Core.Requests.Abstractions;

namespace Mosaic.Audios.Runtime.Core.Channels.Abstractions
{
    public interface IAudioEmitterRecycler
    {
        IAudioEmitter RecycleEmitterForRequest(AudioRequest request);
    }
}
