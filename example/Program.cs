// The start: the engine's part, done here on the engine stand-in, then the game's part. The engine
// part places the channel registry and the clip library where AudioSystem loads them from
// Resources, calls AudioSystem.Initialize as the engine does before the first scene, and steps
// frames.
using System;
using System.Collections.Generic;
using Mosaic.Assets.Runtime;
using Mosaic.Audios.Runtime;
using Mosaic.Audios.Runtime.Core.Channels.Abstractions;
using Mosaic.Audios.Runtime.Core.Handles.Abstractions;
using Mosaic.Audios.Runtime.Core.Requests.Builders;
using Mosaic.Audios.Runtime.Core.Selectors;
using Mosaic.Audios.Runtime.ScriptableObjects;
using UnityEngine;

var registry = AssetLoading.Place(AudioSystem.AudioChannelRegistryPath, ScriptableObject.CreateInstance<AudioChannelRegistry>());
registry.Master = ScriptableObject.CreateInstance<MasterAudioChannelAsset>();
registry.Channels = new[] { Channel("Music", 0.5f), Channel("SFX", 1f) };

var library = AssetLoading.Place(AudioSystem.AudioLibraryPath, ScriptableObject.CreateInstance<AudioLibraryAsset>());
foreach (var (key, channel, seconds) in new[] { ("Theme", "Music", 2f), ("Click", "SFX", 0.5f) })
{
    var clip = AudioClip.Create(key, (int)(seconds * 44100), 1, 44100, false);
    AssetLoading.Place($"Audios/{key}", AssetLoading.Set(ScriptableObject.CreateInstance<AudioAsset>(),
        ("key", key), ("channel", new ChannelPicker { Key = channel }),
        ("clipSelector", AssetLoading.Set(new SingleAudioClipSelector(), ("clip", clip)))));
    library.AudioEntries.Add(new AudioEntry { Key = key, Asset = new ResourcesAssetReference<AudioAsset>($"Audios/{key}") });
}

AudioSystem.Initialize();

// The game's part: load and play two sounds, then let them run to their end.
var theme = await AudioRequestBuilder.LoadAndCreateFromAsync("Theme");
theme.AudioSourceDataModifier.WithVolume(0.8f);
var sounds = new List<(IAudioHandle Handle, IAudioChannel Channel)>
{
    Report(theme.Play()), Report((await AudioRequestBuilder.LoadAndCreateFromAsync("Click")).Play())
};
const float frame = 1f / 30f;
for (var frames = 1; sounds.Count > 0; frames++)
{
    EngineLoop.Step(frame);
    sounds.RemoveAll(sound => Ended(sound.Handle, sound.Channel, frames * frame));
}

AudioChannelAsset Channel(string key, float volume)
{
    var asset = ScriptableObject.CreateInstance<AudioChannelAsset>();
    asset.ChannelData.Key = key;
    asset.ChannelData.Volume = volume;
    return asset;
}

(IAudioHandle, IAudioChannel) Report(IAudioHandle handle)
{
    Console.WriteLine($"0.00 s: '{handle.Request.Key}' plays on '{handle.Request.ChannelKey}' at volume {handle.Emitter.AudioSource.volume:F2}");
    return (handle, AudioSystem.Service.GetChannel(handle.Request.ChannelKey));
}

bool Ended(IAudioHandle handle, IAudioChannel channel, float time)
{
    if (Array.IndexOf(channel.GetActiveHandles(), handle) >= 0) return false;
    Console.WriteLine($"{time:F2} s: '{handle.Request.Key}' ended and left '{channel.Key}'; its emitter is back in the pool: {!handle.Emitter.GameObject.activeSelf}");
    return true;
}
