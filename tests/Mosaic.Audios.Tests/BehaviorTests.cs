/*
 * Tests the per-handle behaviors: following a transform, and fading out automatically before the
 * clip ends. Positions and clip time move only through Step. The auto fade behavior also waits on
 * real time, so its test mixes frames that move time with held frames of zero length while the
 * thread sleeps.
 */
using System;
using System.Threading;
using Mosaic.Audios.Runtime;
using Mosaic.Audios.Runtime.Core.Handles.Behaviors;
using Mosaic.Audios.Runtime.Core.Handles.Behaviors.Abstractions;
using Mosaic.Audios.Runtime.Core.Requests.Abstractions;
using Mosaic.Audios.Runtime.Core.Requests.Builders;
using Mosaic.Audios.Runtime.Core.Requests.Options;
using UnityEngine;
using Xunit;

namespace Mosaic.Audios.Tests
{
    public class BehaviorTests : AudioTest
    {
        [Fact]
        public void A_sound_follows_a_moving_transform_until_it_stops_or_the_transform_is_destroyed()
        {
            Sound("Steps", 5f);
            Start();
            var player = new GameObject("Player");
            var builder = AudioRequestBuilder.CreateFrom("Steps");
            builder.AudioBehaviorsModifier.AddBehavior(new AudioHandleFollowTransformBehaviorOptions { FollowTransform = player.transform });
            var emitter = builder.Play().Emitter.AudioSource.transform;

            for (var x = 1; x <= 3; x++)
            {
                player.transform.position = new Vector3(x, 0f, -x);
                Step(1);
                // After every frame, the emitter stands exactly where the player is.
                Assert.Equal(new Vector3(x, 0f, -x), emitter.position);
            }

            var stopped = Play("Steps", follower => follower.AudioBehaviorsModifier.AddBehavior(new AudioHandleFollowTransformBehaviorOptions { FollowTransform = player.transform }));
            stopped.ForceStop();
            player.transform.position = new Vector3(5f, 0f, 5f);
            Step(1);
            // The playing handle keeps following to (5, 0, 5). The force-stopped one stays at (3,
            // 0, -3), the player's position before the stop.
            Assert.Equal(new Vector3(5f, 0f, 5f), emitter.position);
            Assert.Equal(new Vector3(3f, 0f, -3f), stopped.Emitter.AudioSource.transform.position);

            UnityEngine.Object.Destroy(player);
            // The player is moved after being destroyed, but the emitter stays at (5, 0, 5), so
            // following has ended with the transform.
            player.transform.position = Vector3.zero;
            Step(2);
            Assert.Equal(new Vector3(5f, 0f, 5f), emitter.position);
        }

        [Fact]
        public void Auto_fade_out_needs_a_transition_out()
        {
            Sound("Steps", 5f);
            Start();

            // "Steps" has no AudioTransitionOptions, so Play throws ArgumentException when the
            // behavior is added.
            Assert.Throws<ArgumentException>(() => Play("Steps", builder => builder.AudioBehaviorsModifier.AddBehavior(new AudioHandleAutoFadeOutBehaviorOptions())));
        }

        /// <summary>
        /// The behavior polls on real time (Task.Delay): frames stand still while its polls run.
        /// </summary>
        [Fact]
        public void Auto_fade_out_starts_at_the_real_time_left_and_a_stop_during_it_does_not_restart_it()
        {
            var transition = new AudioTransitionOptions { TransitionIn = null };
            transition.TransitionOut.Duration = 0.5f;
            var fields = new (string, object)[]
            {
                ("sourceData", new AudioSourceData { Pitch = 2f }),
                ("options", new IAudioOptions[] { transition }),
                ("behaviorOptions", new IAudioHandleBehaviorOptions[] { new AudioHandleAutoFadeOutBehaviorOptions() })
            };
            Sound("Engine", 2f, "SFX", fields);
            Sound("Blip", 0.3f, "SFX", fields);
            // Both sounds get pitch 2, a 0.5 s transition out with no transition in, and the auto
            // fade behavior.
            Start();

            // 2 s at pitch 2 last 1 s: the fade starts when 0.5 s are left, 1 s into the clip.
            var handle = Play("Engine");
            // Worked numbers: 6 frames of 0.05 s use 0.6 s of the clip, leaving 1.4 s / 2 = 0.7 s
            // of real time, more than 0.5. So no stop is requested even across up to 15 held
            // frames (about 0.3 s real).
            Assert.False(StepThenHold(6, 15, () => handle.StopRequested));
            // 5 more frames make 1.1 s of clip used, leaving 0.9 / 2 = 0.45 s ≤ 0.5. The stop
            // request is then awaited for up to 150 held frames (about 3 s).
            Assert.True(StepThenHold(5, 150, () => handle.StopRequested));
            Step(3, 0.05f);
            var volume = handle.Emitter.AudioSource.volume;
            // 0.15 s into a 0.5 s fade, the volume is expected to have dropped from full but not
            // yet reached silence.
            Assert.InRange(volume, 0.1f, 0.95f);
            AudioSystem.Service.StopAll();
            Step(1, 0.05f);
            // StopAll during the fade lowers the volume further instead of starting over from the
            // current level.
            Assert.True(handle.Emitter.AudioSource.volume < volume);
            Step(10, 0.05f);
            Assert.False(handle.IsActive);

            // A clip shorter than the fade out is stopped as it starts.
            var blip = Play("Blip");
            // 0.3 s at pitch 2 lasts 0.15 s, less than the 0.5 s fade, so the stop is requested on
            // the Play call itself.
            Assert.True(blip.StopRequested);
            Assert.DoesNotContain("Error", Log);
        }

        private static bool StepThenHold(int frames, int heldFrames, Func<bool> condition)
        {
            // Moves game time first. The hold loop then runs frames of zero length, so clip time
            // stands still while about 20 ms of real time passes per held frame, until the
            // condition holds or heldFrames run out.
            Step(frames, 0.05f);
            for (var held = 0; held < heldFrames && !condition(); held++)
            {
                Thread.Sleep(20);
                EngineLoop.Step(0f);
            }

            return condition();
        }
    }
}
