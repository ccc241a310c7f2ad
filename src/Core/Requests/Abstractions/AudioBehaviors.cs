/*
 * Holds a request's behavior options, at most one per runtime type, which a handle turns into
 * behaviors when it is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mosaic.Audios.Runtime.Core.Handles.Behaviors.Abstractions;

namespace Mosaic.Audios.Runtime.Core.Requests.Abstractions
{
    [Serializable]
    public class AudioBehaviors
    {
        private readonly Dictionary<Type, IAudioHandleBehaviorOptions> _options = new();

        public void AddBehavior<T>(T options) where T : IAudioHandleBehaviorOptions
        {
            // Keyed by the runtime type; a second options object of the same type makes
            // Dictionary.Add throw.
            _options.Add(options.GetType(), options);
        }

        public bool TryGetBehavior<T>(out T options) where T : IAudioHandleBehaviorOptions
        {
            // Looks up by typeof(T), so T must be the exact type stored; a base type or interface
            // finds nothing.
            var value = _options.TryGetValue(typeof(T), out var audioOptions);
            if (!value)
            {
                options = default;
                return value;
            }

            options = (T)audioOptions;
            return value;
        }

        public bool HasBehavior<T>() where T : IAudioHandleBehaviorOptions
        {
            return _options.ContainsKey(typeof(T));
        }

        public IAudioHandleBehaviorOptions[] GetAllBehaviors() => _options.Values.ToArray();
    }
}
