/*
 * Stops a handle early enough that its transition out ends about when the clip does. Apply starts
 * an async loop that polls the emitter every 100 ms until the time left, in real seconds, is no
 * more than the transition out's duration. It then calls Stop on the handle, which runs that
 * transition. Cancel ends the loop through a token.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Mosaic.Audios.Runtime.Core.Handles.Abstractions;
using Mosaic.Audios.Runtime.Core.Handles.Behaviors.Abstractions;
using Mosaic.Audios.Runtime.Core.Requests.Abstractions;
using Mosaic.Audios.Runtime.Core.Requests.Options;
using UnityEngine;

namespace Mosaic.Audios.Runtime.Core.Handles.Behaviors
{
    public class AudioAutoFadeOutHandleBehavior : IAudioHandleBehavior
    {
        private readonly IAudioHandle _audioHandle;
        private readonly CancellationTokenSource _cancellationTokenSource;
        private readonly AudioTransitionData _transitionOut;
        private Task _waitTask;

        public bool IsApplied => _waitTask != null;

        public AudioAutoFadeOutHandleBehavior(IAudioHandle audioHandle)
        {
            _audioHandle = audioHandle;
            _cancellationTokenSource = new CancellationTokenSource();
            var success = audioHandle.Request.Options.TryGetOptions(out AudioTransitionOptions options);
            // Both checks throw at construction, which happens inside the handle's constructor, so
            // a request without a transition out can't create this behavior.
            if (!success)
            {
                throw new ArgumentException("[Audios] AudioRequest does not have an AudioTransitionOptions. " +
                                            $"RequestKey: '{audioHandle.Request.Key}'");
            }

            _transitionOut = options.TransitionOut;
            if (_transitionOut == null)
            {
                throw new ArgumentException("[Audios] AudioRequest does not have a TransitionOut. " +
                                            $"RequestKey: '{audioHandle.Request.Key}'");
            }
        }

        public void Apply()
        {
            if (_transitionOut == null) return;
            _waitTask = WaitForAutoFadeOut(_cancellationTokenSource.Token);
        }

        public void Cancel()
        {
            _cancellationTokenSource.Cancel();
            _waitTask = null;
        }

        private async Task WaitForAutoFadeOut(CancellationToken cancellationToken)
        {
            var audioSource = _audioHandle.Emitter.AudioSource;
            var fadeOutMargin = _transitionOut.Duration;
            // A paused emitter still counts as playing while its source time stands still, so the
            // loop keeps polling without stopping the sound.
            while (_audioHandle.Emitter.IsPlaying)
            {
                // Remaining real time is the clip time left divided by pitch. A 10 s clip at pitch 2
                // lasts 5 s, so with a 1 s margin it stops 4 s in.
                if ((audioSource.clip.length - audioSource.time) / audioSource.pitch <= fadeOutMargin) break;
                // Polling every 100 ms means the stop can come up to 100 ms after the margin is
                // reached: with a 1 s margin and 1.05 s left, the next check sees 0.95 s and
                // stops.
                await Task.Delay(100, cancellationToken);
                if (cancellationToken.IsCancellationRequested || _audioHandle.StopRequested) return;
            }

            // A sound that ends by itself cancels this behavior, so only the margin gets here.
            _audioHandle.Stop();
        }
    }
}
