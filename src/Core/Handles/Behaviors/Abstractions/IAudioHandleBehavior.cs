/*
 * Something applied to a handle that can be cancelled, with IsApplied reporting which state it is
 * in.
 */
namespace Mosaic.Audios.Runtime.Core.Handles.Behaviors.Abstractions
{
    public interface IAudioHandleBehavior
    {
        bool IsApplied { get; }
        
        void Apply();
        void Cancel();
    }
}
