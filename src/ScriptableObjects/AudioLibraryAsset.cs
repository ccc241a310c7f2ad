/*
 * Serialized list of key-to-asset entries that AudioLibrary reads at construction; any duplicate
 * key after the first is ignored.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Mosaic.Audios.Runtime.ScriptableObjects
{
    [CreateAssetMenu(menuName = "Mosaic/Audios/Audio Library Asset", fileName = "AudioLibraryAsset", order = 1)]
    public class AudioLibraryAsset : ScriptableObject
    {
        public List<AudioEntry> AudioEntries = new();
    }
}
