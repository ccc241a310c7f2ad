/*
 * Assembles one AudioRequest in place. FromAsset copies an AudioAsset's key, channel, mixer group,
 * chosen clip, tags, source data, options and behaviors, and the With methods and the four
 * modifiers then change that same request. Build returns the request itself, not a copy, and Play
 * sends it to AudioSystem.Service, so AudioSystem must be initialized first. CreateFrom needs the
 * asset to be loaded already, while LoadAndCreateFromAsync loads it first when it is not.
 */
using System.Linq;
using System.Threading.Tasks;
using Mosaic.Audios.Runtime.Core.Handles.Abstractions;
using Mosaic.Audios.Runtime.Core.Handles.Behaviors.Abstractions;
using Mosaic.Audios.Runtime.Core.Requests.Abstractions;
using Mosaic.Audios.Runtime.Core.Requests.Builders.Modifiers;
using Mosaic.Audios.Runtime.ScriptableObjects;
using UnityEngine.Audio;

namespace Mosaic.Audios.Runtime.Core.Requests.Builders
{
    public class AudioRequestBuilder
    {
        /// <summary>
        /// This is the one request that every modifier and method writes to, so calling Play twice
        /// passes the same object twice.
        /// </summary>
        private readonly AudioRequest _request = new();

        private AudioSourceDataModifier _audioSourceDataModifier;
        private AudioTagsModifier _audioTagsModifier;
        private AudioOptionsModifier _audioOptionsModifier;
        private AudioBehaviorsModifier _audioBehaviorsModifier;
        
        /// <summary>
        /// Each modifier is created on first access and then reused. It holds this builder's
        /// request, so its changes show up in Build and Play.
        /// </summary>
        public AudioSourceDataModifier AudioSourceDataModifier => _audioSourceDataModifier ??= new AudioSourceDataModifier(_request);
        public AudioTagsModifier AudioTagsModifier => _audioTagsModifier ??= new AudioTagsModifier(_request);
        public AudioOptionsModifier AudioOptionsModifier => _audioOptionsModifier ??= new AudioOptionsModifier(_request);
        public AudioBehaviorsModifier AudioBehaviorsModifier => _audioBehaviorsModifier ??= new AudioBehaviorsModifier(_request);

        public AudioRequestBuilder FromAsset(AudioAsset asset)
        {
            _request.Key = asset.Key;
            _request.ChannelKey = asset.ChannelKey;
            _request.MixerGroup = asset.MixerGroup;
            // Reading asset.Clip runs the asset's clip selector. Each FromAsset call may therefore
            // pick a different clip, and a queue selector advances one step.
            _request.Clip = asset.Clip;

            _request.Tags = new AudioTags(asset.Tags);
            _request.SourceData = new AudioSourceData(asset.SourceData);

            // The options are cloned so the request holds its own option objects rather than the
            // asset's.
            var options = asset.Options.Select(options => options.Clone()).ToArray();
            foreach (var audioOption in options)
                _request.Options.AddOptions<IAudioOptions>(audioOption);

            var behaviorsOptions = asset.BehaviorOptions.Select(options => options.Clone()).ToArray();
            foreach (var behaviorOption in behaviorsOptions)
                _request.Behaviors.AddBehavior<IAudioHandleBehaviorOptions>(behaviorOption);
            
            return this;
        }

        public AudioRequestBuilder WithChannel(string key)
        {
            _request.ChannelKey = key;
            return this;
        }
        
        public AudioRequestBuilder WithMixerGroup(AudioMixerGroup mixerGroup)
        {
            _request.MixerGroup = mixerGroup;
            return this;
        }

        public AudioRequest Build()
        {
            return _request;
        }

        public IAudioHandle Play()
        {
            return AudioSystem.Service.Play(_request);
        }

        public static AudioRequestBuilder CreateFrom(string key)
        {
            var builder = new AudioRequestBuilder();
            var asset = AudioSystem.Service.Library.GetAsset(key);
            builder.FromAsset(asset);
            return builder;
        }
        
        public static async Task<AudioRequestBuilder> LoadAndCreateFromAsync(string key)
        {
            var builder = new AudioRequestBuilder();

            var assetLibrary = AudioSystem.Service.Library;

            // IsLoaded and GetAsset throw KeyNotFoundException for an unregistered key, so this
            // method fails for any key missing from the library.
            if (!assetLibrary.IsLoaded(key))
                await assetLibrary.Load(key);

            var asset = assetLibrary.GetAsset(key);

            builder.FromAsset(asset);
            return builder;
        }
    }
}
