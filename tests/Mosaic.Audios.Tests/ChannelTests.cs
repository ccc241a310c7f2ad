using Mosaic.Audios.Runtime;
using Mosaic.Audios.Runtime.Core.Requests.Builders;
using Xunit;

namespace Mosaic.Audios.Tests
{
    public class ChannelTests : AudioTest
    {
        [Fact]
        public void A_sound_started_on_a_muted_channel_unmutes_with_it_and_its_request_stays_unmuted()
        {
            Sound("Click", 1f);
            Start();
            var builder = AudioRequestBuilder.CreateFrom("Click");

            Sfx.Mute();
            var muted = builder.Play();
            Assert.True(muted.Emitter.AudioSource.mute);
            Sfx.Unmute();
            Assert.False(muted.Emitter.AudioSource.mute);
            Assert.False(builder.Play().Emitter.AudioSource.mute);
            AudioSystem.Service.Master.Mute();
            Assert.True(muted.Emitter.AudioSource.mute);
            Assert.DoesNotContain("Warning", Log);
        }
    }
}
