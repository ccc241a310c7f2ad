/*
 * Chooses which playing sound on a channel gives up its emitter to a new request. Only requests
 * with playback options take part. Among the channel's active handles that match the request's
 * filter, the one with the lowest priority is picked. It is recycled only if its priority does not
 * exceed the request's.
 */
using System.Linq;
using Mosaic.Audios.Runtime.Core.Channels.Abstractions;
using Mosaic.Audios.Runtime.Core.Emitters.Abstractions;
using Mosaic.Audios.Runtime.Core.Requests.Abstractions;
using Mosaic.Audios.Runtime.Core.Requests.Options;

namespace Mosaic.Audios.Runtime.Core.Channels
{
    public class AudioEmitterRecycler : IAudioEmitterRecycler
    {
        private readonly IAudioChannel _channel;

        public AudioEmitterRecycler(IAudioChannel channel)
        {
            _channel = channel;
        }

        public IAudioEmitter RecycleEmitterForRequest(AudioRequest request)
        {
            // Without playback options there is no filter or priority to judge by, so nothing is
            // recycled.
            if (!request.Options.TryGetOptions(out AudioPlaybackOptions playbackOptions))
                return null;

            var handle = _channel.GetActiveHandles()
                .Where(handle => playbackOptions.Filter.Predicate(handle.Tags))
                .OrderBy(handle =>
                {
                    if (handle.Request.Options.TryGetOptions(out AudioPlaybackOptions options))
                        return options.Priority;
                    
                    // int.MinValue puts handles without options first, and the check below never
                    // applies to them, so they stay eligible whatever the request's priority.
                    return int.MinValue;
                })
                .FirstOrDefault();

            if (handle != null)
            {
                if (handle.Request.Options.TryGetOptions(out AudioPlaybackOptions handleOptions))
                {
                    // Example: a request with priority 5 against a lowest matching handle at 7
                    // yields null; against a handle at 5 or 3, that handle is recycled.
                    bool playingHandleHasHigherPriorityThanRequest = handleOptions.Priority > playbackOptions.Priority;
                    if (playingHandleHasHigherPriorityThanRequest)
                        handle = null;
                }
            }
            
            return handle?.Recycle();
        }
    }
}
