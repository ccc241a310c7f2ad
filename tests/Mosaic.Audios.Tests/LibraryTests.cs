/*
 * Tests the audio library: keys are registered once, and their assets are loaded, handed out and
 * released by key. It calls Initialize without Start, so nothing is loaded at first.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Mosaic.Assets.Runtime;
using Mosaic.Audios.Runtime;
using Mosaic.Audios.Runtime.ScriptableObjects;
using Xunit;

namespace Mosaic.Audios.Tests
{
    public class LibraryTests : AudioTest
    {
        [Fact]
        public async Task The_library_loads_hands_out_and_releases_assets_by_key()
        {
            var asset = Sound("Click", 1f);
            AudioSystem.Initialize();
            var library = AudioSystem.Service.Library;

            Assert.False(library.IsLoaded("Click"));
            // Before loading, GetAsset throws exactly Exception, not a subtype.
            Assert.Throws<Exception>(() => library.GetAsset("Click"));
            await library.Load("Click");
            Assert.True(library.IsLoaded("Click"));
            Assert.Same(asset, library.GetAsset("Click"));
            library.Release("Click");
            Assert.False(library.IsLoaded("Click"));

            // A key already registered cannot be registered again.
            Assert.False(library.Register("Click", new ResourcesAssetReference<AudioAsset>("Audios/Other")));
            Assert.True(library.Register("Other", new ResourcesAssetReference<AudioAsset>("Audios/Click")));
            await library.Load("Other");
            // "Other" points at Click's path, so it gives the same asset instance.
            Assert.Same(asset, library.GetAsset("Other"));
            foreach (var call in new Action[]
                     {
                         () => library.Load("Nope"), () => library.Release("Nope"), () => library.GetAsset("Nope"),
                         () => library.IsLoaded("Nope")
                     })
                Assert.Throws<KeyNotFoundException>(call);
        }
    }
}
