/*
 * The contract for one sound source object: its GameObject and AudioSource, the channel it belongs
 * to, and its play, pause and mute state. Channel is settable because AudioEmitterPool assigns it
 * after adding the component and before calling Initialize.
 */
using Mosaic.Audios.Runtime.Core.Channels.Abstractions;
using Mosaic.Audios.Runtime.Core.Handles.Abstractions;
using UnityEngine;

namespace Mosaic.Audios.Runtime.Core.Emitters.Abstractions
{
    public interface IAudioEmitter
    {
        GameObject GameObject { get; }
        MonoBehaviour Agent { get; }
        AudioSource AudioSource { get; }
        IAudioChannel Channel { get; set; }
        bool IsPlaying { get; }
        bool IsPaused { get; }
        bool IsMuted { get; }
        
        void Initialize();
        void Setup(IAudioHandle audioHandle);
        void Play();
        void Stop();
        void Pause();
        void Resume();
        void Mute();
        void Unmute();
        void Recycle();
        void SetVolume(float volume);
        void SetPitch(float pitch);
    }
}
