/*
 * Editor asset that holds master channel settings. Each Provide call builds a new
 * MasterAudioChannel, which AudioSystem casts to IMasterAudioChannel and passes to the service as
 * its master, so any override must still return that interface.
 */
using Mosaic.Audios.Runtime.Core.Channels.Abstractions;
using Mosaic.Audios.Runtime.Core.Channels.Master;
using Mosaic.Audios.Runtime.Core.Channels.Master.Abstractions;
using UnityEngine;

namespace Mosaic.Audios.Runtime.ScriptableObjects
{
    [CreateAssetMenu(fileName = "MasterAudioChannelAsset", menuName = "Mosaic/Audios/Master Audio Channel Asset", order = 3)]
    public class MasterAudioChannelAsset : ScriptableObject, IAudioChannelProvider
    {
        public MasterAudioChannelData ChannelData;
        
        public virtual IAudioChannel Provide()
        {
            return new MasterAudioChannel(ChannelData);
        }
    }
}
