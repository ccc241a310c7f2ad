/*
 * A single operation on active handles that hands back an array of handles.
 */
using Mosaic.Audios.Runtime.Core.Handles.Abstractions;

namespace Mosaic.Audios.Runtime.Core.Handles.Modules.Abstractions
{
    public interface IAudioFadeModule
    {
        IAudioHandle[] FadeActiveHandles();
    }
}
