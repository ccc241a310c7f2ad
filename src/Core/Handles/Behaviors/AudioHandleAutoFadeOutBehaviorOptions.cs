/*
 * Options with no data that, when a handle is built, create an auto fade out behavior for it; the
 * behavior throws if the request lacks a transition out.
 */
using Mosaic.Audios.Runtime.Core.Handles.Abstractions;
using Mosaic.Audios.Runtime.Core.Handles.Behaviors.Abstractions;

namespace Mosaic.Audios.Runtime.Core.Handles.Behaviors
{
    public class AudioHandleAutoFadeOutBehaviorOptions : IAudioHandleBehaviorOptions
    {
        public IAudioHandleBehaviorOptions Clone()
        {
            return new AudioHandleAutoFadeOutBehaviorOptions();
        }

        public IAudioHandleBehavior CreateBehavior(IAudioHandle handle)
        {
            return new AudioAutoFadeOutHandleBehavior(handle);
        }
    }
}
