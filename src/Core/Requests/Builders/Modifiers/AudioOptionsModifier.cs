/*
 * Adds options to a shared request, passing each one as IAudioOptions to AddOptions, and returns
 * itself so several additions can be chained.
 */
using Mosaic.Audios.Runtime.Core.Requests.Abstractions;

namespace Mosaic.Audios.Runtime.Core.Requests.Builders.Modifiers
{
    public class AudioOptionsModifier
    {
        private readonly AudioRequest _request;

        public AudioOptionsModifier(AudioRequest request)
        {
            _request = request;
        }
        
        public AudioOptionsModifier AddOptions(IAudioOptions options)
        {
            _request.Options.AddOptions<IAudioOptions>(options);
            return this;
        }
    }
}
