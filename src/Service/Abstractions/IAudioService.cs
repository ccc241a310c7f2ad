/*
 * The top-level entry point. It exposes the master channel and the asset library, adding, removing
 * and getting channels by key, Play for a request, and pause, resume and stop control over
 * playback as a whole.
 */
using Mosaic.Audios.Runtime.Core.Channels.Abstractions;
using Mosaic.Audios.Runtime.Core.Channels.Master.Abstractions;
using Mosaic.Audios.Runtime.Core.Handles.Abstractions;
using Mosaic.Audios.Runtime.Core.Requests.Abstractions;

namespace Mosaic.Audios.Runtime.Service.Abstractions
{
    public interface IAudioService
    {
        IMasterAudioChannel Master { get; }
        IAudioLibrary Library { get; }

        bool AddChannel(IAudioChannel channel);
        bool RemoveChannel(string channelKey);
        IAudioChannel GetChannel(string channelKey);
        IAudioHandle Play(AudioRequest request);

        void PauseAll();
        void ResumeAll();
        void StopAll();
        void ForceStopAll();
        void Dispose();
    }
}
