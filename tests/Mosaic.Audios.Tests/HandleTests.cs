/*
 * Tests one handle through pause, resume, mute, unmute and stop, including repeated and too-late
 * calls, which only log. It then checks that the emitter, once back in the pool, gives the next
 * sound a clean start.
 */
using Xunit;

namespace Mosaic.Audios.Tests
{
    public class HandleTests : AudioTest
    {
        [Fact]
        public void A_handle_pauses_resumes_mutes_and_stops_and_the_next_sound_on_its_emitter_starts_clean()
        {
            Sound("Long", 3f);
            Sound("Short", 1f);
            Start();
            var first = Play("Long");
            var source = first.Emitter.AudioSource;

            Step(2);
            first.Pause();
            first.Pause();
            Step(5);
            Assert.True(first.IsPaused);
            Assert.True(IsOnChannel(first, Sfx));
            // Two frames gave 0.2 s; five paused frames added nothing.
            Assert.Equal(0.2f, source.time, 4);
            first.Resume();
            first.Resume();
            Step(1);
            // One frame after resume: 0.2 + 0.1 = 0.3 s.
            Assert.Equal(0.3f, source.time, 4);
            first.Mute();
            first.Mute();
            Assert.True(source.mute);
            first.Unmute();
            first.Unmute();
            Assert.False(source.mute);
            first.Pause();
            first.Mute();
            first.ForceStop();
            Assert.False(first.IsActive);
            Assert.False(IsOnChannel(first, Sfx));
            // Force stop deactivates the emitter's object and takes the handle off the channel.
            Assert.False(first.Emitter.GameObject.activeSelf);
            first.Stop();
            first.ForceStop();
            first.Resume();
            foreach (var message in new[]
                     {
                         "already paused", "not paused", "already muted", "not muted", "Cannot stop an inactive",
                         "Cannot force stop an inactive", "Cannot resume an inactive"
                     })
                Assert.Contains(message, Log);

            var next = Play("Short");
            Assert.Same(first.Emitter, next.Emitter);
            // Short reuses Long's emitter, and the earlier pause and mute do not carry over.
            Assert.False(next.IsPaused || next.IsMuted || source.mute);
            Sfx.Mute();
            Assert.True(source.mute);
            Sfx.Unmute();
            // 11 frames (1.1 s) pass Short's 1 s clip, so it ends by itself.
            Step(11);
            Assert.False(IsOnChannel(next, Sfx));
            Assert.False(next.Emitter.GameObject.activeSelf);
        }
    }
}
