/*
 * Holds fade-in and fade-out transitions. By default the in curve rises linearly from 0 to 1 and
 * the out curve falls from 1 to 0, both over a normalized time from 0 to 1. Clone gives the new
 * options the same two transition objects.
 */
using System;
using Mosaic.Audios.Runtime.Core.Requests.Abstractions;
using UnityEngine;

namespace Mosaic.Audios.Runtime.Core.Requests.Options
{
    [Serializable]
    public class AudioTransitionOptions : IAudioOptions
    {
        [SerializeReference]
        public AudioTransitionData TransitionIn = new()
        {
            Curve = AnimationCurve.Linear(0.0f, 0.0f, 1.0f, 1.0f),
        };

        [SerializeReference]
        public AudioTransitionData TransitionOut = new()
        {
            Curve = AnimationCurve.Linear(0.0f, 1.0f, 1.0f, 0.0f),
        };

        public IAudioOptions Clone()
        {
            return new AudioTransitionOptions() { TransitionIn = TransitionIn, TransitionOut = TransitionOut };
        }
    }
}
