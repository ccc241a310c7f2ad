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
        public void A_sound_follows_a_moving_transform_until_the_transform_is_destroyed()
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
                Assert.Equal(new Vector3(x, 0f, -x), emitter.position);
            }

            Object.Destroy(player);
            player.transform.position = Vector3.zero;
            Step(2);
            Assert.Equal(new Vector3(3f, 0f, -3f), emitter.position);
        }

        /// <summary>
        /// The behavior polls on real time (Task.Delay), so these frames keep pace with the clock.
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
            Start();

            // 2 s at pitch 2 last 1 s: the fade starts when 0.5 s are left.
            var handle = Play("Engine");
            var elapsed = 0f;
            for (; !handle.StopRequested && elapsed < 1f; elapsed += 0.05f)
            {
                Thread.Sleep(50);
                EngineLoop.Step(0.05f);
            }

            Assert.InRange(elapsed, 0.5f, 0.8f);
            Step(2, 0.05f);
            var volume = handle.Emitter.AudioSource.volume;
            Assert.InRange(volume, 0.1f, 0.95f);
            AudioSystem.Service.StopAll();
            Step(1, 0.05f);
            Assert.True(handle.Emitter.AudioSource.volume < volume);
            Step(10, 0.05f);
            Assert.False(handle.IsActive);

            // A clip shorter than the fade out is stopped as it starts.
            var blip = Play("Blip");
            Assert.True(blip.StopRequested);
            Assert.DoesNotContain("Error", Log);
        }
    }
}
