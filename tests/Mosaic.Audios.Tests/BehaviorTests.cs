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
    }
}
