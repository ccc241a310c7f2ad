/*
 * Checks AudioSystem.Initialize with a channel list that contains a duplicate Music and a Voice
 * without pooling data. Master must hold Music, SFX and Voice in registry order, each parented
 * under Master's agent transform, and the duplicate must be logged. A second Initialize must build
 * a new service and release an emitter that is still playing under the old one.
 */
using System.Linq;
using Mosaic.Audios.Runtime;
using Xunit;

namespace Mosaic.Audios.Tests
{
    public class StartTests : AudioTest
    {
        [Fact]
        public void Initialize_adds_the_channels_in_order_under_the_master_skips_a_duplicate_and_disposes_an_earlier_service()
        {
            var voice = Channel("Voice");
            // Voice has no pooling data, and the test expects it to be added all the same.
            voice.ChannelData.PoolingData = null;
            Registry.Channels = new[] { Channel("Music"), Channel("SFX"), Channel("Music"), voice };
            Sound("Click", 0.5f);
            Start();
            var first = AudioSystem.Service;

            Assert.Equal("Master", first.Master.Key);
            var channels = first.Master.ChannelHandler.GetAllChannels();
            Assert.Equal(new[] { "Music", "SFX", "Voice" }, channels.Select(channel => channel.Key));
            Assert.All(channels, channel => Assert.Same(first.Master.Agent.transform, channel.Agent.transform.parent));
            Assert.Contains("[Audios] Cannot add channel Music to AudioService.", Log);

            var emitter = Play("Click").Emitter;
            Step(6);
            // Initializing again while Click plays must tear down the first service and its
            // emitters.
            AudioSystem.Initialize();

            Assert.NotSame(first, AudioSystem.Service);
            Assert.Null(emitter.GameObject);
        }
    }
}
