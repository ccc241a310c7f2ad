/*
 * Tests plain playback. A sound's emitter is parented under its channel and sets its volume from
 * the request and the channel. The emitter goes back to the pool when the clip ends. A channel
 * that is the master's own or unknown is refused.
 */
using System;
using System.Threading.Tasks;
using Mosaic.Audios.Runtime;
using Mosaic.Audios.Runtime.Core.Requests.Builders;
using Xunit;

namespace Mosaic.Audios.Tests
{
    public class PlaybackTests : AudioTest
    {
        [Fact]
        public async Task A_sound_plays_on_its_channel_and_its_emitter_returns_to_the_pool_at_the_end()
        {
            Registry.Channels[1].ChannelData.Volume = 0.5f;
            Sound("Click", 1f);
            AudioSystem.Initialize();
            // Loads just this key, without Start.
            var builder = await AudioRequestBuilder.LoadAndCreateFromAsync("Click");
            builder.AudioSourceDataModifier.WithVolume(0.8f);

            var handle = builder.Play();

            Assert.True(IsOnChannel(handle, Sfx));
            Assert.Same(Sfx.Agent.transform, handle.Emitter.GameObject.transform.parent);
            Assert.True(handle.Emitter.AudioSource.isPlaying);
            // 0.8 from the request × 0.5 from the SFX channel = 0.4.
            Assert.Equal(0.4f, handle.Emitter.AudioSource.volume, 4);
            Step(9);
            Assert.True(IsOnChannel(handle, Sfx));
            // 9 frames (0.9 s) are still inside the 1 s clip; 2 more pass its end.
            Step(2);
            Assert.False(IsOnChannel(handle, Sfx));
            Assert.False(handle.Emitter.GameObject.activeSelf);
            // The freed emitter is the one the next Play gets from the pool.
            Assert.Same(handle.Emitter, Play("Click").Emitter);
        }

        [Fact]
        public void A_sound_that_ends_by_itself_ends_its_handle_and_releases_its_emitter_once()
        {
            Sound("Click", 1f);
            Start();
            var handle = Play("Click");

            Step(11);
            Assert.False(handle.IsActive);
            handle.Stop();

            Assert.Contains("[Audios] Cannot stop an inactive AudioHandle.", Log);
            // Two sounds playing at once need two emitters. An emitter released twice would sit in
            // the pool twice and be handed to both.
            Assert.NotSame(Play("Click").Emitter, Play("Click").Emitter);
        }

        [Fact]
        public void The_master_rejects_its_own_key_and_an_unknown_channel()
        {
            Sound("Click", 1f);
            Start();

            // Both throw on Play, not when the channel is set on the builder.
            Assert.Throws<ArgumentException>(() => Play("Click", builder => builder.WithChannel("Master")));
            Assert.Throws<ArgumentException>(() => Play("Click", builder => builder.WithChannel("Nowhere")));
        }
    }
}
