/*
 * Stops the active handles on the emitter's channel whose tags pass the request's fade filter, and
 * tells the starting handle which of them to wait for.
 */
using static System.Array;
using System.Linq;
using Mosaic.Audios.Runtime.Core.Channels.Abstractions;
using Mosaic.Audios.Runtime.Core.Emitters.Abstractions;
using Mosaic.Audios.Runtime.Core.Handles.Abstractions;
using Mosaic.Audios.Runtime.Core.Handles.Modules.Abstractions;
using Mosaic.Audios.Runtime.Core.Requests.Abstractions;
using Mosaic.Audios.Runtime.Core.Requests.Options;

namespace Mosaic.Audios.Runtime.Core.Handles.Modules
{
    public class AudioFadeModule : IAudioFadeModule
    {
        private readonly AudioHandle _audioHandle;

        public AudioFadeModule(AudioHandle audioHandle)
        {
            _audioHandle = audioHandle;
        }

        public IAudioHandle[] FadeActiveHandles()
        {
            var emitter = _audioHandle.Emitter;
            var hasFadeOptions = _audioHandle.Request.Options.TryGetOptions(out AudioFadeOptions fadeOptions);
            if (!hasFadeOptions) return Empty<IAudioHandle>();

            // ToArray fixes the set before any Stop runs, since stopping a handle can release it
            // from the channel being read.
            var activeHandles = emitter.Channel.GetActiveHandles()
                .Where(handle => fadeOptions.Filter.Predicate(handle.Tags))
                .ToArray();

            foreach (var handle in activeHandles)
            {
                handle.Stop();
            }

            // With Crossfade nothing is waited on, so the new sound plays over the others'
            // transitions out.
            return fadeOptions.Crossfade ? Empty<IAudioHandle>() : activeHandles;
        }
    }
}
