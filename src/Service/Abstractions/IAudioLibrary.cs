/*
 * A keyed store of audio asset references: Register a reference under a key, Load it
 * asynchronously, read it with GetAsset, and Release it.
 */
using System.Threading.Tasks;
using Mosaic.Assets.Runtime.Abstractions;
using Mosaic.Audios.Runtime.ScriptableObjects;

namespace Mosaic.Audios.Runtime.Service.Abstractions
{
    public interface IAudioLibrary
    {
        bool Register(string key, IAssetReference<AudioAsset> reference);
        Task Load(string key);
        void Release(string key);
        AudioAsset GetAsset(string key);
        bool IsLoaded(string key);
    }
}
