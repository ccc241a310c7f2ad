/*
 * Tests that a request built from a key copies its asset's data. The mixer group and clip are
 * shared, while options and behaviors are new copies. Builder modifiers, even after Build, change
 * that same request and never the asset.
 */
using System.Collections.Generic;
using Mosaic.Audios.Runtime.Core.Handles.Behaviors;
using Mosaic.Audios.Runtime.Core.Handles.Behaviors.Abstractions;
using Mosaic.Audios.Runtime.Core.Requests.Abstractions;
using Mosaic.Audios.Runtime.Core.Requests.Builders;
using Mosaic.Audios.Runtime.Core.Requests.Options;
using UnityEngine;
using UnityEngine.Audio;
using Xunit;

namespace Mosaic.Audios.Tests
{
    public class RequestBuilderTests : AudioTest
    {
        [Fact]
        public void A_request_built_by_key_copies_its_asset_and_the_modifiers_change_only_the_request()
        {
            var group = new AudioMixerGroup();
            var transition = new AudioTransitionOptions();
            var follow = new AudioHandleFollowTransformBehaviorOptions();
            var asset = Sound("Click", 1f, "SFX", ("mixerGroup", group),
                ("sourceData", new AudioSourceData { BaseVolume = 0.7f, Loop = true }),
                ("tags", AssetLoading.Set(new AudioTags(), ("tags", new List<string> { "ui" }))),
                ("options", new IAudioOptions[] { transition }),
                ("behaviorOptions", new IAudioHandleBehaviorOptions[] { follow }));
            Start();

            var builder = AudioRequestBuilder.CreateFrom("Click");
            var request = builder.Build();
            Assert.Equal(("Click", "SFX"), (request.Key, request.ChannelKey));
            Assert.Same(group, request.MixerGroup);
            // The clip is shared, not copied.
            Assert.Same(asset.Clip, request.Clip);
            Assert.True(request.Tags.Has("ui"));
            Assert.Equal((0.7f, true), (request.SourceData.BaseVolume, request.SourceData.Loop));
            Assert.True(request.Options.TryGetOptions(out AudioTransitionOptions transitionCopy));
            // Options and behaviors are copies, so changing the request cannot reach the asset's
            // instances.
            Assert.NotSame(transition, transitionCopy);
            Assert.True(request.Behaviors.TryGetBehavior(out AudioHandleFollowTransformBehaviorOptions followCopy));
            Assert.NotSame(follow, followCopy);

            var music = new AudioMixerGroup();
            builder.WithChannel("Music").WithMixerGroup(music);
            builder.AudioSourceDataModifier.WithVolume(0.2f).WithPosition(new Vector3(1f, 2f, 3f));
            builder.AudioTagsModifier.AddTags("loud").RemoveTags("ui");
            builder.AudioOptionsModifier.AddOptions(new AudioPlaybackOptions());
            builder.AudioBehaviorsModifier.AddBehavior(new AudioHandleAutoFadeOutBehaviorOptions());

            // The request built earlier shows the modifier changes, so Build hands out the
            // builder's own request rather than a snapshot.
            Assert.Equal("Music", request.ChannelKey);
            Assert.Same(music, request.MixerGroup);
            Assert.Equal(0.2f, request.SourceData.BaseVolume);
            Assert.True(request.Tags.Has("loud") && !request.Tags.Has("ui"));
            Assert.True(request.Options.HasOptions<AudioPlaybackOptions>());
            Assert.True(request.Behaviors.HasBehavior<AudioHandleAutoFadeOutBehaviorOptions>());
            // The position set by the modifier is applied to the emitter on Play.
            Assert.Equal(new Vector3(1f, 2f, 3f), builder.Play().Emitter.AudioSource.transform.position);

            // The asset keeps its channel, group, volume, tags and one option and behavior each.
            Assert.Equal(("SFX", group, 0.7f), (asset.ChannelKey, asset.MixerGroup, asset.SourceData.BaseVolume));
            Assert.True(asset.Tags.Has("ui") && !asset.Tags.Has("loud"));
            Assert.Single(asset.Options);
            Assert.Single(asset.BehaviorOptions);
        }
    }
}
