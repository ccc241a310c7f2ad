/*
 * Keeps an emitter's AudioSource at the position of a target Transform. A coroutine on the
 * emitter's agent copies the position once per frame, from Apply until Cancel or until the target
 * is destroyed.
 */
using System.Collections;
using Mosaic.Audios.Runtime.Core.Handles.Abstractions;
using Mosaic.Audios.Runtime.Core.Handles.Behaviors.Abstractions;
using UnityEngine;

namespace Mosaic.Audios.Runtime.Core.Handles.Behaviors
{
    public class AudioFollowerHandleBehavior : IAudioHandleBehavior
    {
        private Coroutine _followCoroutine;
        private Transform _followTransform;
        private readonly IAudioHandle _audioHandle;
        public bool IsApplied => _followCoroutine != null;

        public AudioFollowerHandleBehavior(IAudioHandle handle, Transform followTransform)
        {
            _audioHandle = handle;
            _followTransform = followTransform;
        }

        public void Apply()
        {
            // Unity's bool conversion treats a destroyed Transform as false, so a missing or
            // destroyed target means nothing is applied.
            if (!_followTransform) return;
            _followCoroutine = _audioHandle.Emitter.Agent.StartCoroutine(FollowTransform());
        }

        public void Cancel()
        {
            if (_followCoroutine != null)
            {
                _audioHandle.Emitter.Agent.StopCoroutine(_followCoroutine);
            }

            _followCoroutine = null;
            // Clearing the target makes a later Apply a no-op.
            _followTransform = null;
        }

        private IEnumerator FollowTransform()
        {
            while (_followTransform)
            {
                _audioHandle.Emitter.AudioSource.transform.position = _followTransform.position;
                yield return null;
            }
        }
    }
}
