/*
 * Matches a set of tags against the filter's tags: Any needs one shared tag, and All needs every
 * filter tag. An empty filter matches nothing under Any and everything under All.
 */
using System;
using UnityEngine;

namespace Mosaic.Audios.Runtime.Core.Requests.Abstractions
{
    [Serializable]
    public class AudioFilter
    {
        public enum FilterMode
        {
            Any,
            All
        }

        public FilterMode Mode;
        public AudioTags Tags = new();

        public bool Predicate(AudioTags tags) => Mode switch
        {
            FilterMode.Any => tags.HasAny(Tags),
            FilterMode.All => tags.HasAll(Tags),
            _ => throw new ArgumentOutOfRangeException()
        };
    }
}
