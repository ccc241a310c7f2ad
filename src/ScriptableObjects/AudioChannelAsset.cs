/*
 * Editor asset that holds channel settings. Each Provide call builds a new AudioChannel from them,
 * and subclasses can override Provide to return another channel type.
 */
using Mosaic.Audios.Runtime.Core.Channels;
using Mosaic.Audios.Runtime.Core.Channels.Abstractions;
using UnityEngine;

namespace Mosaic.Audios.Runtime.ScriptableObjects
{
    [CreateAssetMenu(fileName = "AudioChannel", menuName = "Mosaic/Audios/Audio Channel Asset", order = 2)]
    public class AudioChannelAsset : ScriptableObject, IAudioChannelProvider
    {
        public AudioChannelData ChannelData;
        
        public virtual IAudioChannel Provide()
        {
            return new AudioChannel(ChannelData);
        }
    }
}
