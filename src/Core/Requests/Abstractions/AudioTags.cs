/*
 * Keeps tags in a serialized list and a hash set for lookups. The set is rebuilt from the list
 * after deserialization, while Add and Remove change only the set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Mosaic.Audios.Runtime.Core.Requests.Abstractions
{
    [Serializable]
    public class AudioTags : ISerializationCallbackReceiver
    {
        [SerializeField] private List<string> tags = new();
        private HashSet<string> _tagSet = new();

        public AudioTags()
        {
        }

        public AudioTags(AudioTags other)
        {
            tags = new List<string>(other.tags);
            _tagSet = new HashSet<string>(other._tagSet);
        }

        public void OnBeforeSerialize()
        {
        }

        public void OnAfterDeserialize()
        {
            // Duplicates in the serialized list collapse into one entry.
            _tagSet.Clear();
            foreach (var tag in tags)
            {
                _tagSet.Add(tag);
            }
        }

        public bool Add(string tag) => _tagSet.Add(tag);

        public bool Remove(string tag) => _tagSet.Remove(tag);

        public bool Has(string tag) => _tagSet.Contains(tag);

        /// <summary>
        /// An empty array gives true for HasAll and false for HasAny.
        /// </summary>
        public bool HasAll(params string[] tagArray) => tagArray.All(Has);

        public bool HasAny(params string[] tagArray) => tagArray.Any(Has);

        public bool HasAll(AudioTags audioTags) => HasAll(audioTags._tagSet.ToArray());

        /// <summary>
        /// Tests whether the other tags include any of these, which is the same as any overlap.
        /// </summary>
        public bool HasAny(AudioTags audioTags) => audioTags.HasAny(_tagSet.ToArray());
    }
}
