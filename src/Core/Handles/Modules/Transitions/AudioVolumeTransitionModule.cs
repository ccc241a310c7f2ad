/*
 * Drives an emitter's volume along a transition's curve by a coroutine on the emitter's agent,
 * raising events before and after. A null transition raises both events synchronously with no
 * volume change. Kill stops the coroutine without raising the after event, which is how the handle
 * drops a running transition before starting another.
 */
using System;
using System.Collections;
using Mosaic.Audios.Runtime.Core.Handles.Modules.Abstractions;
using Mosaic.Audios.Runtime.Core.Requests.Abstractions;
using Mosaic.Audios.Runtime.Extensions;
using UnityEngine;

namespace Mosaic.Audios.Runtime.Core.Handles.Modules.Transitions
{
    public class AudioVolumeTransitionModule : IAudioTransitionModule
    {
        private Coroutine _transitionCoroutine;
        private readonly AudioHandle _audioHandle;
        public bool IsInTransition { get; private set; }

        public event Action<AudioTransitionData> OnBeforeTransition;
        public event Action<AudioTransitionData> OnAfterTransition;

        public AudioVolumeTransitionModule(AudioHandle handle)
        {
            _audioHandle = handle;
        }

        public void Transition(AudioTransitionData data)
        {
            if (data == null)
            {
                // IsInTransition is true only while the before event runs, matching the
                // coroutine's order of state and events.
                IsInTransition = true;
                OnBeforeTransition?.Invoke(null);
                IsInTransition = false;
                OnAfterTransition?.Invoke(null);
                return;
            }

            var mono = _audioHandle.Emitter.Agent;
            _transitionCoroutine = mono.StartCoroutine(TransitionVolumeCoroutine(data));
        }

        public void Kill()
        {
            if (_transitionCoroutine == null) return;
            _audioHandle.Emitter.Agent.StopCoroutine(_transitionCoroutine);
            IsInTransition = false;
        }

        private IEnumerator TransitionVolumeCoroutine(AudioTransitionData data)
        {
            IsInTransition = true;
            OnBeforeTransition?.Invoke(data);

            var elapsed = 0f;
            var volume = 0f;
            // Read before the loop as well, so a zero or negative Duration, which skips the loop,
            // still sets the curve's end value at once.
            var finalVolume = _audioHandle.Request.SourceData.GetEffectiveVolume();

            while (elapsed < data.Duration)
            {
                var elapsedFraction = Mathf.Clamp01(elapsed / data.Duration);
                // Re-read every frame so multiplier changes show during the transition. For
                // example, Duration 2 s with 0.5 s elapsed gives fraction 0.25, and the volume is
                // curve(0.25), after the optional logarithmic mapping, times the effective volume.
                finalVolume = _audioHandle.Request.SourceData.GetEffectiveVolume();
                volume = CalculateVolume(data, elapsedFraction, finalVolume);
                _audioHandle.Emitter.SetVolume(volume);
                elapsed += Time.deltaTime;
                yield return null;
            }

            // The last frame's fraction is below 1, so the curve's end value is set after the
            // loop.
            volume = CalculateVolume(data, 1f, finalVolume);
            _audioHandle.Emitter.SetVolume(volume);
            IsInTransition = false;
            OnAfterTransition?.Invoke(data);
        }

        private float CalculateVolume(AudioTransitionData data, float elapsedFraction, float finalVolume)
        {
            var fraction = data.Curve.Evaluate(elapsedFraction);
            if (data.LogarithmicFraction)
            {
                fraction = fraction.ToLogarithmicFraction();
            }

            fraction *= finalVolume;
            return fraction;
        }
    }
}
