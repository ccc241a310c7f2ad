/*
 * Runs transitions described by AudioTransitionData, with events before and after each, an
 * in-transition flag, and Kill.
 */
using System;
using Mosaic.Audios.Runtime.Core.Requests.Abstractions;

namespace Mosaic.Audios.Runtime.Core.Handles.Modules.Abstractions
{
    public interface IAudioTransitionModule
    {
        bool IsInTransition { get; }
        
        event Action<AudioTransitionData> OnBeforeTransition;
        event Action<AudioTransitionData> OnAfterTransition;

        void Transition(AudioTransitionData data);
        void Kill();
    }
}
