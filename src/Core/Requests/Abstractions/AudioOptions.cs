/*
 * Stores a request's options, at most one per runtime type. Adding a second of a type throws, and
 * lookups use typeof(T), so only the exact stored type is found.
 */
using System;
using System.Collections.Generic;

namespace Mosaic.Audios.Runtime.Core.Requests.Abstractions
{
    public class AudioOptions
    {
        private readonly Dictionary<Type, IAudioOptions> _options = new();

        public void AddOptions<T>(T options) where T : IAudioOptions
        {
            _options.Add(options.GetType(), options);
        }

        public bool TryGetOptions<T>(out T options) where T : IAudioOptions
        {
            var value = _options.TryGetValue(typeof(T), out var audioOptions);
            if (!value)
            {
                // A miss leaves the out value at its default, which is null for class options.
                options = default;
                return value;
            }

            options = (T)audioOptions;
            return value;
        }

        public bool HasOptions<T>() where T : IAudioOptions
        {
            return _options.ContainsKey(typeof(T));
        }
    }
}
