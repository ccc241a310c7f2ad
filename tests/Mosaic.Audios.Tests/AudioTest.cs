/*
 * Test base that gives each test fresh assets, since xUnit builds a new instance per test. The
 * constructor resets the static frame loop, sends console output to a private writer, and places a
 * channel registry (a master plus "Music" and "SFX") and an empty library at the paths the system
 * reads. A test adds sounds with Sound, then calls Start, or AudioSystem.Initialize for finer
 * control, and only then plays. Sound has to come before Start, because Start loads only entries
 * already in the library. Step then moves time in fixed frames, and Log exposes everything written
 * so far.
 */
using System;
using System.IO;
using System.Linq;
using Mosaic.Assets.Runtime;
using Mosaic.Audios.Runtime;
using Mosaic.Audios.Runtime.Core.Channels.Abstractions;
using Mosaic.Audios.Runtime.Core.Handles.Abstractions;
using Mosaic.Audios.Runtime.Core.Requests.Abstractions;
using Mosaic.Audios.Runtime.Core.Requests.Builders;
using Mosaic.Audios.Runtime.Core.Selectors;
using Mosaic.Audios.Runtime.ScriptableObjects;
using UnityEngine;
using Xunit;

// AudioSystem.Service, Resources and the frame loop are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Mosaic.Audios.Tests
{
    /// <summary>
    /// Authors the assets as the engine's part does: a master with "Music" and "SFX", and a
    /// library to which each test adds its sounds before Start.
    /// </summary>
    public abstract class AudioTest : IDisposable
    {
        /// <summary>
        /// Default frame length. A sound made with Sound(key, 1f) has a clip 1 s long, so its time
        /// reaches the end after about ten such frames.
        /// </summary>
        protected const float Frame = 0.1f;

        private readonly TextWriter _console = Console.Out;
        /// <summary>
        /// Collects console output from the constructor on. The Debug stub writes here with
        /// "Warning: " and "Error: " prefixes, which tests search for in Log.
        /// </summary>
        private readonly StringWriter _log = new();
        protected readonly AudioChannelRegistry Registry;
        protected readonly AudioLibraryAsset Library;

        protected AudioTest()
        {
            // Clears the static frame loop shared by every test before anything new is built.
            EngineLoop.Reset();
            Console.SetOut(_log);
            // Place returns the asset it is given, so Registry and Library are the very objects
            // placed at the system's paths. Tests edit them, for example Channels[1], before
            // initializing.
            Registry = AssetLoading.Place(AudioSystem.AudioChannelRegistryPath, ScriptableObject.CreateInstance<AudioChannelRegistry>());
            Registry.Master = ScriptableObject.CreateInstance<MasterAudioChannelAsset>();
            // Index 0 is Music and index 1 is SFX; tests replace index 1 to give SFX a smaller
            // pool.
            Registry.Channels = new[] { Channel("Music"), Channel("SFX") };
            Library = AssetLoading.Place(AudioSystem.AudioLibraryPath, ScriptableObject.CreateInstance<AudioLibraryAsset>());
        }

        /// <summary>
        /// What the library logged so far.
        /// </summary>
        protected string Log => _log.ToString();

        protected static IAudioChannel Sfx => AudioSystem.Service.GetChannel("SFX");

        /// <summary>
        /// Builds a channel asset that is not yet in the registry. maxPoolSize defaults to 10;
        /// EmitterLimitTests set it to 1 or 2 so the channel fills up.
        /// </summary>
        protected static AudioChannelAsset Channel(string key, int maxPoolSize = 10)
        {
            var asset = ScriptableObject.CreateInstance<AudioChannelAsset>();
            asset.ChannelData.Key = key;
            asset.ChannelData.PoolingData.MaxPoolSize = maxPoolSize;
            return asset;
        }

        protected static AudioTags Tags(params string[] tags)
        {
            var audioTags = new AudioTags();
            foreach (var tag in tags)
                audioTags.Add(tag);
            return audioTags;
        }

        /// <summary>
        /// At 1000 Hz with seconds × 1000 samples, the clip's length equals seconds. For example,
        /// Clip("Blip", 0.3f) has 300 samples and lasts 0.3 s.
        /// </summary>
        protected static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false);

        /// <summary>
        /// A sound with one clip, its asset placed in Resources and registered in the library.
        /// </summary>
        protected AudioAsset Sound(string key, float seconds, string channel = "SFX", params (string Field, object Value)[] fields)
        {
            var asset = AssetLoading.Set(ScriptableObject.CreateInstance<AudioAsset>(),
                ("key", key), ("channel", new ChannelPicker { Key = channel }),
                ("clipSelector", AssetLoading.Set(new SingleAudioClipSelector(), ("clip", Clip(key, seconds)))));
            // The caller's fields are set after the key, channel and single-clip selector.
            AssetLoading.Set(asset, fields);
            AssetLoading.Place("Audios/" + key, asset);
            // The entry points at the same Resources path the asset was placed under, so loading
            // this key finds this asset.
            Library.AudioEntries.Add(new AudioEntry { Key = key, Asset = new ResourcesAssetReference<AudioAsset>("Audios/" + key) });
            return asset;
        }

        /// <summary>
        /// Initializes as the engine does and loads every sound of the library.
        /// </summary>
        protected void Start()
        {
            // Wait blocks until each load has finished, so a test can play any of its sounds right
            // after Start.
            AudioSystem.Initialize();
            foreach (var entry in Library.AudioEntries)
                AudioSystem.Service.Library.Load(entry.Key).Wait();
        }

        protected static IAudioHandle Play(string key, Action<AudioRequestBuilder> configure = null)
        {
            // The key must already be loaded. The result of Play can be null when a full channel
            // refuses the sound, as EmitterLimitTests check.
            var builder = AudioRequestBuilder.CreateFrom(key);
            configure?.Invoke(builder);
            return builder.Play();
        }

        protected static void Step(int frames, float deltaTime = Frame)
        {
            // Each frame is one EngineLoop.Step of deltaTime; stub AudioSources register with the
            // loop when built.
            for (var i = 0; i < frames; i++)
                EngineLoop.Step(deltaTime);
        }

        protected static bool IsOnChannel(IAudioHandle handle, IAudioChannel channel) => channel.GetActiveHandles().Contains(handle);

        public void Dispose()
        {
            // Only the console needs restoring; the next test's constructor resets the loop and
            // places fresh assets.
            Console.SetOut(_console);
        }
    }
}
