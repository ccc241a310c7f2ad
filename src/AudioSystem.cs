/*
 * Builds the global audio service before the first scene loads. It loads a channel registry and an
 * audio library from Resources, wraps the registry's master channel and the library in an
 * AudioService, and then adds each listed channel to that service.
 */
using Mosaic.Audios.Runtime.Core.Channels.Master.Abstractions;
using Mosaic.Audios.Runtime.Service;
using Mosaic.Audios.Runtime.Service.Abstractions;
using Mosaic.Audios.Runtime.ScriptableObjects;
using UnityEngine;

namespace Mosaic.Audios.Runtime
{
    public static class AudioSystem
    {
        public const string AudioChannelRegistryPath = "Mosaic/Audios/AudioChannelRegistry";
        public const string AudioLibraryPath = "Mosaic/Audios/AudioLibrary";
        public static IAudioService Service { get; private set; }

        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        public static void Initialize()
        {
            Service?.Dispose();
            var audioChannelRegistry = Resources.Load<AudioChannelRegistry>(AudioChannelRegistryPath);
            var audioLibrary = Resources.Load<AudioLibraryAsset>(AudioLibraryPath);
            // Service must be assigned before RegisterChannels runs, because that method adds
            // channels through it. The cast throws if the master's provided channel is not an
            // IMasterAudioChannel.
            Service = new AudioService((IMasterAudioChannel)audioChannelRegistry.Master.Provide(), audioLibrary);
            RegisterChannels(audioChannelRegistry);
        }
        
        private static void RegisterChannels(AudioChannelRegistry audioChannelRegistry)
        {
            foreach (var channel in audioChannelRegistry.Channels)
                Service.AddChannel(channel.Provide());
        }
    }
}
