/*
 * A caller's view of one request playing on one emitter. A channel keeps handles in its active
 * list until release, the recycler matches Tags against a request's filter, and Recycle hands back
 * the emitter.
 */
using Mosaic.Audios.Runtime.Core.Emitters.Abstractions;
using Mosaic.Audios.Runtime.Core.Requests.Abstractions;

namespace Mosaic.Audios.Runtime.Core.Handles.Abstractions
{
    public interface IAudioHandle
    {
        IAudioEmitter Emitter { get; }
        AudioRequest Request { get; }
        AudioTags Tags { get; }
        bool IsActive { get; }
        bool IsPaused { get; }
        bool IsMuted { get; }
        bool StopRequested { get; }
        
        void Pause();
        void Resume();
        void Mute();
        void Unmute();
        void UpdateVolume();
        void Stop();
        void ForceStop();
        IAudioEmitter Recycle();
    }
}
