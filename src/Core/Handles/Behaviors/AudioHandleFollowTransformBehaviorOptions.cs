/*
 * Options that carry the Transform to follow and create a follower behavior for each handle built
 * from the request.
 */
using Mosaic.Audios.Runtime.Core.Handles.Abstractions;
using Mosaic.Audios.Runtime.Core.Handles.Behaviors.Abstractions;
using UnityEngine;

namespace Mosaic.Audios.Runtime.Core.Handles.Behaviors
{
    public class AudioHandleFollowTransformBehaviorOptions : IAudioHandleBehaviorOptions
    {
        public Transform FollowTransform { get; set; }

        public IAudioHandleBehaviorOptions Clone()
        {
            // The clone shares the same Transform reference rather than copying the object.
            return new AudioHandleFollowTransformBehaviorOptions
            {
                FollowTransform = FollowTransform
            };
        }

        public IAudioHandleBehavior CreateBehavior(IAudioHandle handle)
        {
            return new AudioFollowerHandleBehavior(handle, FollowTransform);
        }
    }
}
