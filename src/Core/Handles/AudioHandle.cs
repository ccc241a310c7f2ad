/*
 * Owns one playing request from construction to stop. The constructor binds the emitter, builds
 * the volume transition and fade modules and the request's behaviors, then starts a coroutine on
 * the emitter. That coroutine may first stop matching sounds on the channel, then plays with a
 * transition in and applies the behaviors. Stop runs a transition out when the emitter is playing
 * and finishes in OnAfterTransition, while ForceStop and Recycle finish at once. IsActive guards
 * the public controls, and StopRequested marks a stop waiting on its transition out.
 */
using System.Collections;
using System.Collections.Generic;
using Mosaic.Audios.Runtime.Core.Emitters.Abstractions;
using Mosaic.Audios.Runtime.Core.Handles.Abstractions;
using Mosaic.Audios.Runtime.Core.Handles.Behaviors.Abstractions;
using Mosaic.Audios.Runtime.Core.Handles.Modules;
using Mosaic.Audios.Runtime.Core.Handles.Modules.Abstractions;
using Mosaic.Audios.Runtime.Core.Handles.Modules.Transitions;
using Mosaic.Audios.Runtime.Core.Requests.Abstractions;
using Mosaic.Audios.Runtime.Core.Requests.Options;
using UnityEngine;

namespace Mosaic.Audios.Runtime.Core.Handles
{
    public class AudioHandle : IAudioHandle
    {
        private List<IAudioHandleBehavior> Behaviors { get; set; } = new();
        private IAudioTransitionModule TransitionModule { get; set; }
        private IAudioFadeModule FadeModule { get; set; }

        public IAudioEmitter Emitter { get; private set; }
        public AudioRequest Request { get; private set; }
        public AudioTags Tags { get; }
        public bool IsActive { get; private set; }
        public bool IsPaused => Emitter.IsPaused;
        public bool IsMuted => Emitter.IsMuted;
        public bool StopRequested { get; private set; }

        public AudioHandle(IAudioEmitter emitter, AudioRequest request)
        {
            Emitter = emitter;
            Request = request;
            Tags = request.Tags;
            TransitionModule = new AudioVolumeTransitionModule(this);
            TransitionModule.OnAfterTransition += OnAfterTransition;
            FadeModule = new AudioFadeModule(this);
            Emitter.Setup(this);
            // Behavior construction can throw, for example the auto fade out behavior when the
            // request has no transition out, which aborts this constructor before playback starts.
            AddBehaviors();
            // Active before playback starts, so a stop asked for while starting is not dropped.
            IsActive = true;
            Emitter.Agent.StartCoroutine(StartPlaying());
        }

        private void AddBehaviors()
        {
            foreach (var option in Request.Behaviors.GetAllBehaviors())
            {
                Behaviors.Add(option.CreateBehavior(this));
            }
        }

        private IEnumerator StartPlaying()
        {
            if (Request.Options.HasOptions<AudioFadeOptions>())
            {
                var fadeHandles = FadeModule.FadeActiveHandles();
                foreach (var handle in fadeHandles)
                {
                    // Each stopped handle is waited on in turn until its emitter stops, which
                    // covers its transition out; with Crossfade the list is empty and play starts
                    // at once.
                    yield return new WaitWhile(() => handle.Emitter.IsPlaying);
                }
            }

            Play();
            ApplyBehaviors();
        }

        private void Play()
        {
            Emitter.Play();
            var transitionOptions = Request.Options.TryGetOptions(out AudioTransitionOptions options)
                ? options
                : null;
            // A missing transition in still goes through the module, which then raises its events
            // at once and sets no volume.
            TransitionModule.Transition(transitionOptions?.TransitionIn);
        }

        private void OnAfterTransition(AudioTransitionData _)
        {
            // Runs after every transition, in or out; only a pending stop acts on it, so the end
            // of a transition in does nothing.
            if (StopRequested)
            {
                CancelBehaviors();
                Emitter.Stop();
                StopRequested = false;
                IsActive = false;
            }
        }

        public void Pause()
        {
            if (!IsActive)
            {
                Debug.LogWarning("[Audios] Cannot pause an inactive AudioHandle.");
                return;
            }

            Emitter.Pause();
        }

        public void Resume()
        {
            if (!IsActive)
            {
                Debug.LogWarning("[Audios] Cannot resume an inactive AudioHandle.");
                return;
            }

            Emitter.Resume();
        }

        public void Mute()
        {
            if (!IsActive)
            {
                Debug.LogWarning("[Audios] Cannot mute an inactive AudioHandle.");
                return;
            }

            Emitter.Mute();
        }

        public void Unmute()
        {
            if (!IsActive)
            {
                Debug.LogWarning("[Audios] Cannot unmute an inactive AudioHandle.");
                return;
            }

            Emitter.Unmute();
        }

        public void UpdateVolume()
        {
            // A running transition reads the effective volume every frame, so it picks the change
            // up itself, and a direct set here would be overwritten.
            if (TransitionModule.IsInTransition) return;
            Emitter.SetVolume(Request.SourceData.GetEffectiveVolume());
        }

        public void Stop()
        {
            if (!IsActive)
            {
                Debug.LogError("[Audios] Cannot stop an inactive AudioHandle.");
                return;
            }

            // A stop already under way is not started again.
            if (StopRequested) return;

            // Kills a transition in that is still running, so it can't fight the transition out
            // over the volume.
            TransitionModule.Kill();

            // A handle still waiting to start, for example on faded handles, is not playing and
            // ends at once below. With no transition out, the module calls OnAfterTransition
            // before Transition returns, so the stop also completes within this call.
            if (Emitter.IsPlaying)
            {
                StopRequested = true;
                var transitionOptions = Request.Options.TryGetOptions(out AudioTransitionOptions options)
                    ? options
                    : null;
                TransitionModule.Transition(transitionOptions?.TransitionOut);
                return;
            }

            IsActive = false;
            CancelBehaviors();
            Emitter.Stop();
        }

        public void ForceStop()
        {
            if (!IsActive)
            {
                Debug.LogError("[Audios] Cannot force stop an inactive AudioHandle.");
                return;
            }

            IsActive = false;
            // No transition out: the sound stops now, which also drops any transition out started
            // by an earlier Stop.
            TransitionModule.Kill();
            CancelBehaviors();
            Emitter.Stop();
        }

        public IAudioEmitter Recycle()
        {
            // Unlike ForceStop, there is no IsActive check, and the emitter is returned without a
            // channel release for the caller to reuse.
            IsActive = false;
            TransitionModule.Kill();
            CancelBehaviors();
            Emitter.Recycle();
            return Emitter;
        }

        private void ApplyBehaviors()
        {
            foreach (var behavior in Behaviors)
            {
                behavior.Apply();
            }
        }

        private void CancelBehaviors()
        {
            foreach (var behavior in Behaviors)
            {
                behavior.Cancel();
            }
        }
    }
}
