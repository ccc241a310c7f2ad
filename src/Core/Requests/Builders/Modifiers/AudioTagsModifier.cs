/*
 * Fluent helper that edits the tags of one request in place; each call returns itself for
 * chaining.
 */
using Mosaic.Audios.Runtime.Core.Requests.Abstractions;

namespace Mosaic.Audios.Runtime.Core.Requests.Builders.Modifiers
{
    public class AudioTagsModifier
    {
        private readonly AudioRequest _request;

        public AudioTagsModifier(AudioRequest request)
        {
            this._request = request;
        }

        public AudioTagsModifier AddTags(params string[] tags)
        {
            foreach (var tag in tags)
            {
                // Adding a tag already present, or removing one that is absent, is ignored by the
                // underlying set.
                _request.Tags.Add(tag);
            }
            return this;
        }

        public AudioTagsModifier RemoveTags(params string[] tags)
        {
            foreach (var tag in tags)
            {
                _request.Tags.Remove(tag);
            }
            return this;
        }
    }
}
