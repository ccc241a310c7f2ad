/*
 * Cloneable settings that build, through CreateBehavior, a behavior bound to the given handle.
 */
using Mosaic.Audios.Runtime.Core.Handles.Abstractions;

namespace Mosaic.Audios.Runtime.Core.Handles.Behaviors.Abstractions
{
    public interface IAudioHandleBehaviorOptions
    {
        IAudioHandleBehaviorOptions Clone();
        IAudioHandleBehavior CreateBehavior(IAudioHandle handle);
    }
}
