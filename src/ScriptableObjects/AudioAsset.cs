/*
 * Describes one playable sound, edited in the inspector, which AudioRequestBuilder.FromAsset
 * copies into a request. The clip is not stored directly; a serialized selector chooses it each
 * time Clip is read. Options and behaviors are held in polymorphic SerializeReference arrays.
 */
using Mosaic.Audios.Runtime.Core.Handles.Behaviors.Abstractions;
using Mosaic.Audios.Runtime.Core.Requests.Abstractions;
using Mosaic.Audios.Runtime.Core.Selectors.Abstractions;
using UnityEngine;
using UnityEngine.Audio;

namespace Mosaic.Audios.Runtime.ScriptableObjects
{
    [CreateAssetMenu(fileName = "AudioAsset", menuName = "Mosaic/Audios/Audio Asset", order = 0)]
    public class AudioAsset : ScriptableObject
    {
        [SerializeField] private string key = "";
        [SerializeField] private ChannelPicker channel = new();
        [SerializeReference] private IAudioClipSelector clipSelector;
        [SerializeField] private AudioMixerGroup mixerGroup;
        [SerializeField] private AudioSourceData sourceData = new();
        [SerializeField] private AudioTags tags = new();
        [SerializeReference] private IAudioOptions[] options;
        [SerializeReference] private IAudioHandleBehaviorOptions[] behaviorOptions;

        public string Key => key;
        public string ChannelKey => channel.Key;
        /// <summary>
        /// The selector runs on every read, so reading Clip twice can give different clips and
        /// advances a queue selector. The read throws if no selector is assigned.
        /// </summary>
        public AudioClip Clip => clipSelector.Select();
        public AudioMixerGroup MixerGroup => mixerGroup;
        public AudioSourceData SourceData => sourceData;
        public AudioTags Tags => tags;
        public IAudioOptions[] Options => options;
        public IAudioHandleBehaviorOptions[] BehaviorOptions => behaviorOptions;
    }
}
