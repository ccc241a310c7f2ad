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
            var takeOver = new AudioPlaybackOptions { Filter = new AudioFilter { Mode = AudioFilter.FilterMode.All } };
            Sound("Hit", 5f, "SFX", ("options", new IAudioOptions[] { takeOver }));
            Start();

            var first = Play("Hit");
            var second = Play("Hit");
            var third = Play("Hit");

            Assert.Equal(new[] { third }, Sfx.GetActiveHandles());
            Assert.Same(first.Emitter, third.Emitter);
            Assert.False(first.IsActive || second.IsActive);
            Sfx.StopAll();
            Assert.False(third.IsActive);
            Assert.Empty(Sfx.GetActiveHandles());
            Assert.DoesNotContain("Error", Log);
        }
    }
}
