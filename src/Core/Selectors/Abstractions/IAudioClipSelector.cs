/*
 * Picks the AudioClip to play, giving one clip per Select call.
 */
using UnityEngine;

namespace Mosaic.Audios.Runtime.Core.Selectors.Abstractions
{
    public interface IAudioClipSelector
    {
        AudioClip Select();
    }
}
