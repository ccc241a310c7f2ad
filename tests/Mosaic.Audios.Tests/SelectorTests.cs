/*
 * Checks that each clip selector, placed in an AudioAsset, hands out clips through the asset's
 * Clip property. A single selector returns its one clip, a queue cycles in order, a random
 * selector spreads evenly and a weighted one follows its weights. Every list-based selector yields
 * null for an empty list. Asset wraps a selector in a fresh asset, and Count tallies 3000 draws
 * per clip.
 */
using System.Collections.Generic;
using System.Linq;
using Mosaic.Audios.Runtime.Core.Selectors;
using Mosaic.Audios.Runtime.Core.Selectors.Abstractions;
using Mosaic.Audios.Runtime.ScriptableObjects;
using UnityEngine;
using Xunit;

namespace Mosaic.Audios.Tests
{
    public class SelectorTests : AudioTest
    {
        [Fact]
        public void Each_selector_picks_its_clips_through_the_asset()
        {
            var clips = new[] { Clip("a", 1f), Clip("b", 1f), Clip("c", 1f) };
            var weighted = new[] { new WeightedAudioClip { Weight = 1f, AudioClip = clips[0] }, new WeightedAudioClip { Weight = 3f, AudioClip = clips[1] } };

            Assert.Same(clips[1], Asset(AssetLoading.Set(new SingleAudioClipSelector(), ("clip", clips[1]))).Clip);
            var queue = Asset(AssetLoading.Set(new QueueAudioClipSelector(), ("audioClips", clips)));
            // Four draws from three clips must wrap around to give a, b, c, a.
            Assert.Equal(clips.Append(clips[0]), Enumerable.Range(0, 4).Select(_ => queue.Clip));
            var random = Count(Asset(AssetLoading.Set(new RandomAudioClipSelector(), ("audioClips", clips))));
            // 3000 draws over three clips expect about 1000 each, and 800–1200 allows for random
            // spread. GetValueOrDefault turns a clip that was never drawn into 0, so the range
            // check fails instead of throwing.
            Assert.All(clips, clip => Assert.InRange(random.GetValueOrDefault(clip), 800, 1200));
            var byWeight = Count(Asset(AssetLoading.Set(new WeightedRandomAudioClipSelector(), ("audioClips", weighted))));
            // Weights 1 and 3 give clip b an expected 3/4 of 3000, which is 2250, checked to
            // within 200.
            Assert.InRange(byWeight.GetValueOrDefault(clips[1]), 2050, 2450);
            // The two counts must sum to 3000, so every draw returned one of the weighted clips.
            Assert.Equal(3000, byWeight.GetValueOrDefault(clips[0]) + byWeight.GetValueOrDefault(clips[1]));

            // Each empty array must have the element type that the selector's list expects, hence
            // the weighted case.
            foreach (var empty in new IAudioClipSelector[] { new QueueAudioClipSelector(), new RandomAudioClipSelector(), new WeightedRandomAudioClipSelector() })
                Assert.Null(Asset(AssetLoading.Set(empty, ("audioClips", empty is WeightedRandomAudioClipSelector ? new WeightedAudioClip[0] : new AudioClip[0]))).Clip);
        }

        private static AudioAsset Asset(IAudioClipSelector selector) => AssetLoading.Set(ScriptableObject.CreateInstance<AudioAsset>(), ("clipSelector", selector));

        private static Dictionary<AudioClip, int> Count(AudioAsset asset) =>
            Enumerable.Range(0, 3000).GroupBy(_ => asset.Clip).ToDictionary(group => group.Key, group => group.Count());
    }
}
