/*
 * Tests what a full channel does with a new sound. It either takes over the emitter of an active
 * sound matched by the new sound's playback filter and of no higher priority, or refuses with a
 * null handle, or plays past the pool limit when PreferImmediate is set.
 */
using Mosaic.Audios.Runtime.Core.Requests.Abstractions;
using Mosaic.Audios.Runtime.Core.Requests.Options;
using Xunit;

namespace Mosaic.Audios.Tests
{
    public class EmitterLimitTests : AudioTest
    {
        [Fact]
        public void A_takeover_leaves_only_the_new_sound_active_on_the_channel()
        {
            Registry.Channels[1] = Channel("SFX", 1);
            // Every Hit has priority 0 and an All filter with no tags, which matches the other
            // Hits.
            Sound("Hit", 5f, "SFX", ("options", Playback(0)));
            Start();

            var first = Play("Hit");
            var second = Play("Hit");
            var third = Play("Hit");

            // With one emitter, each Hit takes over the last: only the third is active, and it
            // uses the first one's emitter.
            Assert.Equal(new[] { third }, Sfx.GetActiveHandles());
            Assert.Same(first.Emitter, third.Emitter);
            Assert.False(first.IsActive || second.IsActive);
            Sfx.StopAll();
            Assert.False(third.IsActive);
            Assert.Empty(Sfx.GetActiveHandles());
            Assert.DoesNotContain("Error", Log);
        }

        [Fact]
        public void A_full_channel_takes_over_only_a_matching_sound_of_no_higher_priority_or_plays_past_its_limit_when_asked()
        {
            Registry.Channels[1] = Channel("SFX", 2);
            Sound("High", 5f, "SFX", ("options", Playback(5)));
            Sound("Low", 5f, "SFX", ("options", Playback(1)));
            Sound("Urgent", 5f, "SFX", ("options", Playback(0, preferImmediate: true)));
            Sound("Voice", 5f, "SFX", ("options", Playback(9, "voice")));
            Start();

            Play("High");
            Play("High");
            // Low (priority 1) may not take over the two Highs (priority 5) that fill the channel,
            // so Play returns null.
            Assert.Null(Play("Low"));
            var urgent = Play("Urgent");
            // Urgent plays on a third emitter past the limit of 2.
            Assert.Equal(3, Sfx.GetActiveHandles().Length);
            // Voice's filter needs the tag "voice", which no active sound has, so nothing can be
            // taken over.
            Assert.Null(Play("Voice"));
            var high = Play("High");
            // This High takes over Urgent's emitter, and the active count stays at 3.
            Assert.Same(urgent.Emitter, high.Emitter);
            Assert.False(urgent.IsActive);
            Assert.Equal(3, Sfx.GetActiveHandles().Length);
        }

        private static IAudioOptions[] Playback(int priority, string tag = null, bool preferImmediate = false)
        {
            var filter = new AudioFilter { Mode = AudioFilter.FilterMode.All, Tags = tag == null ? Tags() : Tags(tag) };
            return new IAudioOptions[] { new AudioPlaybackOptions { Filter = filter, Priority = priority, PreferImmediate = preferImmediate } };
        }
    }
}
