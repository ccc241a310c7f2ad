/*
 * Tests channel-level control: mute and volume reach sources already playing and sources started
 * later. Master settings combine with each channel's, the service's pause, resume and stop calls
 * reach every channel, and channels are registered and looked up by key.
 */
using System.Collections.Generic;
using Mosaic.Audios.Runtime;
using Mosaic.Audios.Runtime.Core.Requests.Abstractions;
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
            // A sound started on a muted channel starts muted.
            Assert.True(muted.Emitter.AudioSource.mute);
            Sfx.Unmute();
            Assert.False(muted.Emitter.AudioSource.mute);
            // The channel's mute was never written into the request, so a second Play from the
            // same builder starts unmuted.
            Assert.False(builder.Play().Emitter.AudioSource.mute);
            AudioSystem.Service.Master.Mute();
            // Master mute reaches sounds on every channel.
            Assert.True(muted.Emitter.AudioSource.mute);
            Assert.DoesNotContain("Warning", Log);
        }

        [Fact]
        public void Channel_and_master_volumes_scale_playing_sounds_and_the_service_pauses_resumes_and_stops_every_channel()
        {
            Sound("Theme", 5f, "Music", ("sourceData", new AudioSourceData { BaseVolume = 0.8f }));
            Sound("Click", 5f);
            Start();
            var service = AudioSystem.Service;
            var theme = Play("Theme");
            var click = Play("Click");

            service.GetChannel("Music").Volume = 0.5f;
            service.Master.Volume = 0.5f;
            // Volumes multiply: 0.8 base × 0.5 Music × 0.5 master = 0.2. Click is 1 × 1 × 0.5 =
            // 0.5.
            Assert.Equal(0.2f, theme.Emitter.AudioSource.volume, 4);
            Assert.Equal(0.5f, click.Emitter.AudioSource.volume, 4);
            // A sound started after the change gets the master volume too.
            Assert.Equal(0.5f, Play("Click").Emitter.AudioSource.volume, 4);

            service.PauseAll();
            Assert.True(theme.IsPaused && click.IsPaused);
            service.ResumeAll();
            Assert.False(theme.IsPaused || click.IsPaused);
            service.StopAll();
            // After StopAll, the master lists no active handles; the sounds here have no
            // transition out.
            Assert.Empty(service.Master.GetActiveHandles());
            var again = Play("Click");
            service.ForceStopAll();
            // ForceStopAll ends the handle at once, with no frame stepped.
            Assert.False(again.IsActive);
        }

        [Fact]
        public void Channels_are_added_found_and_removed_by_key_and_the_master_key_gives_the_master()
        {
            Start();
            var service = AudioSystem.Service;
            var voice = Channel("Voice").Provide();

            Assert.True(service.AddChannel(voice));
            Assert.Same(voice, service.GetChannel("Voice"));
            // An added channel's agent is parented under the master's agent.
            Assert.Same(service.Master.Agent.transform, voice.Agent.transform.parent);
            // A second channel with a key already in use is refused, and false is returned.
            Assert.False(service.AddChannel(Channel("Voice").Provide()));
            Assert.Same(service.Master, service.GetChannel("Master"));
            Assert.True(service.RemoveChannel("Voice"));
            Assert.False(service.RemoveChannel("Voice"));
            // Lookup of a removed key throws instead of returning null.
            Assert.Throws<KeyNotFoundException>(() => service.GetChannel("Voice"));
        }
    }
}
