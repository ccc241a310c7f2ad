/*
 * Tests AudioFadeOptions: a new sound fades out the active sounds its filter matches. Without
 * crossfade it starts only after they have finished; with crossfade it starts at once while they
 * fade. Untagged sounds are left alone.
 */
using Mosaic.Audios.Runtime.Core.Requests.Abstractions;
using Mosaic.Audios.Runtime.Core.Requests.Options;
using Xunit;

namespace Mosaic.Audios.Tests
{
    public class FadeOptionsTests : AudioTest
    {
        [Fact]
        public void Matching_sounds_fade_out_first_and_the_new_one_waits_for_them_unless_it_crossfades()
        {
            var transition = new AudioTransitionOptions { TransitionIn = null };
            transition.TransitionOut.Duration = 0.3f;
            var music = new AudioFilter { Tags = Tags("music") };
            Sound("Theme", 5f, "Music", ("tags", Tags("music")), ("options", new IAudioOptions[] { transition }));
            Sound("Ambience", 5f, "Music");
            Sound("Boss", 5f, "Music", ("tags", Tags("music")),
                ("options", new IAudioOptions[] { transition, new AudioFadeOptions { Crossfade = false, Filter = music } }));
            Sound("Stinger", 1f, "Music", ("options", new IAudioOptions[] { new AudioFadeOptions { Filter = music } }));
            Start();
            Step(1);

            var theme = Play("Theme");
            var ambience = Play("Ambience");
            var boss = Play("Boss");
            Assert.True(theme.StopRequested);
            // Boss's source stays silent for as long as Theme is active.
            while (theme.IsActive)
            {
                Assert.False(boss.Emitter.AudioSource.isPlaying);
                Step(1);
            }

            Step(1);
            Assert.True(boss.Emitter.AudioSource.isPlaying);
            var stinger = Play("Stinger");
            // Stinger keeps the default crossfade, so it plays at once while Boss is asked to
            // stop.
            Assert.True(stinger.Emitter.AudioSource.isPlaying);
            Assert.True(boss.StopRequested);
            Step(1);
            Assert.True(boss.Emitter.AudioSource.volume < 1f);
            // Ambience has no "music" tag, so neither fade touched it.
            Assert.True(ambience.IsActive && !ambience.StopRequested);
        }
    }
}
