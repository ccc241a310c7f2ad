/*
 * Lists the master channel and the other channels that AudioSystem.Initialize loads from Resources
 * and registers at startup.
 */
using UnityEngine;

namespace Mosaic.Audios.Runtime.ScriptableObjects
{
    [CreateAssetMenu(fileName = "AudioChannelRegistry", menuName = "Mosaic/Audios/Audio Channel Registry", order = 4)]
    public class AudioChannelRegistry : ScriptableObject
    {
        public MasterAudioChannelAsset Master;
        public AudioChannelAsset[] Channels;
    }
}
