/*
 * Plays one audio request at a time through an AudioSource on its own GameObject, and reports back
 * to the handle that owns the request. Initialize must run before Setup, because every other
 * member uses AudioSource. Setup binds the handle and copies the request onto the source, and Play
 * starts the source plus a coroutine that watches for the end. When the clip ends on its own, the
 * coroutine asks the handle to force stop, which comes back through Stop and releases the handle
 * to the channel. Recycle clears the source without that release, so the emitter can be reused.
 */
using System.Collections;
using Mosaic.Audios.Runtime.Core.Channels.Abstractions;
using Mosaic.Audios.Runtime.Core.Emitters.Abstractions;
using Mosaic.Audios.Runtime.Core.Handles.Abstractions;
using Mosaic.Audios.Runtime.Extensions;
using UnityEngine;

namespace Mosaic.Audios.Runtime.Core.Emitters
{
    public class AudioEmitter : MonoBehaviour, IAudioEmitter
    {
        private Coroutine _playCoroutine;
        private IAudioHandle _audioHandle;

        /// <summary>
        /// Unity's overloaded == makes a destroyed component or object compare equal to null, so a
        /// destroyed emitter yields null here rather than a dead reference.
        /// </summary>
        public GameObject GameObject => this == null || gameObject == null ? null : gameObject;
        public MonoBehaviour Agent => this;
        public IAudioChannel Channel { get; set; }
        public AudioSource AudioSource { get; private set; }
        /// <summary>
        /// Tracks the watcher coroutine, not AudioSource.isPlaying, so a paused emitter still
        /// counts as playing.
        /// </summary>
        public bool IsPlaying => _playCoroutine != null;
        public bool IsPaused { get; private set; }
        public bool IsMuted { get; private set; }

        public void Initialize()
        {
            // Unity's null check, not ??, because in the editor GetComponent returns a fake null
            // object when nothing is found.
            AudioSource = gameObject.GetComponent<AudioSource>();
            if (AudioSource == null)
            {
                AudioSource = gameObject.AddComponent<AudioSource>();
            }
        }

        public void Setup(IAudioHandle audioHandle)
        {
            AudioSource.ApplyRequest(audioHandle.Request);
            _audioHandle = audioHandle;
            // A reused emitter takes the state of the request it now plays.
            IsPaused = false;
            IsMuted = audioHandle.Request.SourceData.Mute;
        }

        public void Play()
        {
            // Stopping an earlier watcher keeps one coroutine per emitter, so a replayed sound is
            // not ended twice by two watchers.
            if (_playCoroutine != null)
            {
                StopCoroutine(_playCoroutine);
            }

            AudioSource.Play();
            _playCoroutine = StartCoroutine(WaitForAudioToEnd());
        }

        private IEnumerator WaitForAudioToEnd()
        {
            // AudioSource.isPlaying turns false while paused, so IsPaused keeps the wait going;
            // without it, a pause would end the sound.
            yield return new WaitWhile(() => AudioSource.isPlaying || IsPaused);
            // Ended by itself: the handle ends as a force stop ends it, which stops this emitter.
            _audioHandle.ForceStop();
        }

        public void Stop()
        {
            if (_playCoroutine != null)
            {
                StopCoroutine(_playCoroutine);
                _playCoroutine = null;
            }

            AudioSource.Stop();
            AudioSource.clip = null;
            Channel.Release(_audioHandle);
        }

        public void Pause()
        {
            if (IsPaused)
            {
                Debug.LogWarning("[Audios] Cannot pause when the audio source is already paused.");
                return;
            }

            AudioSource.Pause();
            IsPaused = true;
        }

        public void Resume()
        {
            if (!IsPaused)
            {
                Debug.LogWarning("[Audios] Cannot resume when the audio source is not paused.");
                return;
            }

            AudioSource.UnPause();
            IsPaused = false;
        }

        public void Mute()
        {
            if (IsMuted)
            {
                Debug.LogWarning("[Audios] Cannot mute when the audio source is already muted.");
                return;
            }

            AudioSource.mute = true;
            IsMuted = true;
        }

        public void Unmute()
        {
            if (!IsMuted)
            {
                Debug.LogWarning("[Audios] Cannot unmute when the audio source is not muted.");
                return;
            }

            AudioSource.mute = false;
            IsMuted = false;
        }

        public void Recycle()
        {
            if (_playCoroutine != null)
            {
                StopCoroutine(_playCoroutine);
                _playCoroutine = null;
            }

            // Same cleanup as Stop, but without the channel release; the caller keeps the emitter
            // for another Setup.
            AudioSource.Stop();
            AudioSource.clip = null;
        }

        public void SetVolume(float volume)
        {
            AudioSource.volume = volume;
        }

        public void SetPitch(float pitch)
        {
            AudioSource.pitch = pitch;
        }
    }
}
