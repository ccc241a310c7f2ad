/*
 * Checks a two-way map of string keys and int values. A pair goes in only when neither side is
 * already used, and either side finds or removes the whole pair, freeing both sides.
 */
using Mosaic.Audios.Runtime.Core.Channels;
using Xunit;

namespace Mosaic.Audios.Tests
{
    public class DoubleDictionaryTests
    {
        [Fact]
        public void A_pair_is_added_only_when_both_sides_are_new_and_is_found_and_removed_from_either_side()
        {
            var map = new DoubleDictionary<string, int>();

            Assert.True(map.TryAdd("a", 1));
            Assert.False(map.TryAdd("a", 2));
            Assert.False(map.TryAdd("b", 1));
            // The failed TryAdd("b", 1) left no half-pair behind.
            Assert.False(map.TryGetValue("b", out int _));
            Assert.True(map.TryGetValue(1, out string key) && key == "a");
            Assert.True(map.TryGetValue("a", out int value) && value == 1);

            Assert.True(map.TryAdd("b", 2));
            Assert.True(map.TryRemove(2));
            Assert.False(map.TryGetValue("b", out int _));
            Assert.True(map.TryRemove("a"));
            Assert.False(map.TryGetValue(1, out string _));
            Assert.False(map.TryRemove("a"));
            // Removing "a" freed 1 as well, so 1 can pair with "b".
            Assert.True(map.TryAdd("b", 1));
        }
    }
}
