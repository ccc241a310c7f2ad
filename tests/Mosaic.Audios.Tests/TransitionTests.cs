/*
 * Traces a sound's volume frame by frame through a 0.35 s fade-in and fade-out on the Music
 * channel. The fade-in is linear and is scaled by the channel volume of 0.5. The fade-out maps the
 * linear remainder through ToLogarithmicFraction. After the last fade-out frame the handle is
 * inactive and no longer on the channel.
 */
using Mosaic.Audios.Runtime;
using Mosaic.Audios.Runtime.Core.Requests.Abstractions;
using Mosaic.Audios.Runtime.Core.Requests.Options;
using Mosaic.Audios.Runtime.Extensions;
using Xunit;

namespace Mosaic.Audios.Tests
{
    public class TransitionTests : AudioTest
    {
        [Fact]
        public void A_sound_fades_in_and_out_along_its_curves_frame_by_frame_and_is_released_after()
        {
            var transition = new AudioTransitionOptions();
            transition.TransitionIn.Duration = 0.35f;
            transition.TransitionIn.LogarithmicFraction = false;
            transition.TransitionOut.Duration = 0.35f;
            // Every expected volume below is multiplied by this 0.5 channel volume.
            Registry.Channels[0].ChannelData.Volume = 0.5f;
            Sound("Theme", 5f, "Music", ("options", new IAudioOptions[] { transition }));
            Start();
            Step(1);

            var handle = Play("Theme");
            var source = handle.Emitter.AudioSource;
            // The assertion runs before each Step, so frame 0 is checked at play time and expects
            // volume 0. The test expects the ramp to be full by frame 4.
            for (var frame = 0; frame < 5; frame++, Step(1))
                Assert.Equal(0.5f * (frame < 4 ? frame * Frame / 0.35f : 1f), source.volume, 4);

            handle.Stop();
            for (var frame = 0; frame < 4; frame++, Step(1))
            {
                Assert.True(handle.IsActive);
                // TransitionOut keeps its default setting, under which the test expects the linear
                // remainder to be passed through the logarithmic curve.
                Assert.Equal(0.5f * (1f - frame * Frame / 0.35f).ToLogarithmicFraction(), source.volume, 4);
            }

            Assert.Equal(0f, source.volume, 4);
            Assert.False(handle.IsActive);
            Assert.False(IsOnChannel(handle, AudioSystem.Service.GetChannel("Music")));
        }
    }
}
