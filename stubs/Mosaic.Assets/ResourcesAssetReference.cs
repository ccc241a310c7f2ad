// Stand-in for the Mosaic.Assets package: the asset reference that the library loads through, and
// one implementation that loads by path from the engine stand-in's Resources.
using System.Threading.Tasks;
using Mosaic.Assets.Runtime.Abstractions;
using UnityEngine;

namespace Mosaic.Assets.Runtime.Abstractions
{
    public interface IAssetReference<T>
    {
        /// <summary>
        /// Null until loaded, and again after Release.
        /// </summary>
        T Asset { get; }
        Task LoadAsync();
        void Release();
    }
}

namespace Mosaic.Assets.Runtime
{
    public class ResourcesAssetReference<T> : IAssetReference<T> where T : Object
    {
        private readonly string _path;

        public ResourcesAssetReference(string path)
        {
            _path = path;
        }

        public T Asset { get; private set; }

        public Task LoadAsync()
        {
            Asset = Resources.Load<T>(_path);
            return Task.CompletedTask;
        }

        public void Release()
        {
            Asset = null;
        }
    }
}
