/*
 * A pool of reusable emitters for one channel; AudioChannel calls Initialize before any Get, and
 * asks CanGet before taking one.
 */
using Mosaic.Audios.Runtime.Core.Emitters.Abstractions;

namespace Mosaic.Audios.Runtime.Core.Channels.Abstractions
{
    public interface IAudioEmitterPool
    {
        void Initialize();
        IAudioEmitter Get();
        bool CanGet();
        void Release(IAudioEmitter audioEmitter);
        void Dispose();
    }
}
