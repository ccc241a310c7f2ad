/*
 * Covers three volume and filter rules. Slider values convert to decibels and to logarithmic
 * fractions, and volume multipliers stack on a base volume. AudioFilter matches tag sets in Any or
 * All mode.
 */
using Mosaic.Audios.Runtime.Core.Requests.Abstractions;
using Mosaic.Audios.Runtime.Core.Requests.Volume;
using Mosaic.Audios.Runtime.Extensions;
using Xunit;

namespace Mosaic.Audios.Tests
{
    public class VolumeAndFilterTests : AudioTest
    {
        [Fact]
        public void Slider_values_convert_to_decibels_and_to_logarithmic_fractions()
        {
            // 20·log10(0.5) is about −6.02 dB, and 1 gives 0 dB. For 0 the test expects −80 rather
            // than an unbounded value.
            Assert.Equal(-80f, 0f.ToLogarithmicVolume(), 3);
            Assert.Equal(-6.0206f, 0.5f.ToLogarithmicVolume(), 3);
            Assert.Equal(0f, 1f.ToLogarithmicVolume(), 3);
            Assert.Equal(0f, 0f.ToLogarithmicFraction(), 4);
            // Half slider maps to about 0.74 while both ends stay at 0 and 1.
            Assert.Equal(0.7404f, 0.5f.ToLogarithmicFraction(), 3);
            Assert.Equal(1f, 1f.ToLogarithmicFraction(), 4);
        }

        [Fact]
        public void Multipliers_scale_the_base_volume_once_each_and_follow_their_channel()
        {
            var data = new AudioSourceData { BaseVolume = 0.8f };
            var constant = new ConstantVolumeMultiplier(0.5f);
            var channel = Channel("Voice").Provide();
            channel.Volume = 0.5f;

            data.AddVolumeMultiplier(constant);
            // Adding the same constant twice must count once. Then 0.8 × 0.5 × 0.5 from the
            // channel gives 0.2, whereas a double count would give 0.1.
            data.AddVolumeMultiplier(constant);
            data.AddVolumeMultiplier(new ChannelVolumeMultiplier(channel));
            Assert.Equal(0.2f, data.GetEffectiveVolume(), 4);
            // ChannelVolumeMultiplier reads the channel's current volume, so raising it to 1 gives
            // 0.8 × 0.5 = 0.4.
            channel.Volume = 1f;
            Assert.Equal(0.4f, data.GetEffectiveVolume(), 4);
            // One removal drops the constant entirely, leaving 0.8 × 1 = 0.8.
            data.RemoveVolumeMultiplier(constant);
            Assert.Equal(0.8f, data.GetEffectiveVolume(), 4);
        }

        [Fact]
        public void Filters_match_any_or_all_of_their_tags()
        {
            var tags = Tags("ui", "click");

            Assert.True(Filter(AudioFilter.FilterMode.Any, "ui", "music").Predicate(tags));
            Assert.False(Filter(AudioFilter.FilterMode.Any, "music").Predicate(tags));
            // Any mode with no tags matches nothing, while All mode with no tags matches every
            // set.
            Assert.False(Filter(AudioFilter.FilterMode.Any).Predicate(tags));
            Assert.True(Filter(AudioFilter.FilterMode.All, "ui", "click").Predicate(tags));
            Assert.False(Filter(AudioFilter.FilterMode.All, "ui", "music").Predicate(tags));
            Assert.True(Filter(AudioFilter.FilterMode.All).Predicate(tags));
        }

        private static AudioFilter Filter(AudioFilter.FilterMode mode, params string[] tags) => new() { Mode = mode, Tags = Tags(tags) };
    }
}
