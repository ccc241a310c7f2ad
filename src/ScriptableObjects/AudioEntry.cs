/*
 * Maps a library key to an asset reference that AudioLibrary loads and releases on demand.
 */
using System;
using Mosaic.Assets.Runtime.Abstractions;
using UnityEngine;

namespace Mosaic.Audios.Runtime.ScriptableObjects
{
    [Serializable]
    public class AudioEntry
    {
        public string Key;
        [SerializeReference] public IAssetReference<AudioAsset> Asset;
    }
}
