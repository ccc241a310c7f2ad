/*
 * Adds behavior options to a request that the builder owns. AddBehavior writes straight into that
 * request and returns the modifier, so calls can be chained.
 */
using Mosaic.Audios.Runtime.Core.Handles.Abstractions;
using Mosaic.Audios.Runtime.Core.Handles.Behaviors.Abstractions;
using Mosaic.Audios.Runtime.Core.Requests.Abstractions;

namespace Mosaic.Audios.Runtime.Core.Requests.Builders.Modifiers
{
    public class AudioBehaviorsModifier
    {
        private readonly AudioRequest _request;

        public AudioBehaviorsModifier(AudioRequest request)
        {
            _request = request;
        }
        
        public AudioBehaviorsModifier AddBehavior(IAudioHandleBehaviorOptions behaviorOptions)
        {
            _request.Behaviors.AddBehavior(behaviorOptions);
            return this;
        }
    }
}
