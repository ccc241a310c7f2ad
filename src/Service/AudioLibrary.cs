/*
 * Keeps a key-to-reference table of audio assets and lets callers load, release and fetch them by
 * key. Keys come from an AudioLibraryAsset at construction or from Register, and a key that is
 * already present keeps its first reference. Each lookup method throws KeyNotFoundException for an
 * unregistered key. GetAsset also throws until the reference's asset is loaded, so callers check
 * IsLoaded and await Load first, as LoadAndCreateFromAsync does.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Mosaic.Assets.Runtime.Abstractions;
using Mosaic.Audios.Runtime.ScriptableObjects;
using Mosaic.Audios.Runtime.Service.Abstractions;

namespace Mosaic.Audios.Runtime.Service
{
    public class AudioLibrary : IAudioLibrary
    {
        private readonly Dictionary<string, IAssetReference<AudioAsset>> _lookupTable = new();

        public AudioLibrary()
        {
        }

        public AudioLibrary(AudioLibraryAsset asset)
        {
            foreach (var audioEntry in asset.AudioEntries)
                Register(audioEntry.Key, audioEntry.Asset);
        }
        
        public bool Register(string key, IAssetReference<AudioAsset> reference)
        {
            // A duplicate key returns false rather than throwing, while a null key makes TryAdd
            // throw ArgumentNullException.
            return _lookupTable.TryAdd(key, reference);
        }
        
        public Task Load(string key)
        {
            if (!_lookupTable.TryGetValue(key, out var reference))
                throw new KeyNotFoundException($"[Audios] Key '{key}' was not registered in the library.'");

            return reference.LoadAsync();
        }

        public void Release(string key)
        {
            if (!_lookupTable.TryGetValue(key, out var reference))
                throw new KeyNotFoundException($"[Audios] Key '{key}' was not registered in the library.'");

            reference.Release();
        }

        public AudioAsset GetAsset(string key)
        {
            if (!_lookupTable.TryGetValue(key, out var reference))
                throw new KeyNotFoundException($"[Audios] Key '{key}' was not registered in the library.'");

            if (reference.Asset == null)
                throw new System.Exception($"[Audios] Key '{key}' asset is not loaded.");

            return reference.Asset;
        }

        public bool IsLoaded(string key)
        {
            if (!_lookupTable.TryGetValue(key, out var reference))
                throw new KeyNotFoundException($"[Audios] Key '{key}' was not registered in the library.'");

            return reference.Asset != null;
        }
    }
}
