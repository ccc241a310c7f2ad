/*
 * Serializable pool settings that AudioEmitterPool copies into its own fields when it is
 * constructed; InitialPoolSize defaults to zero.
 */
using System;
using UnityEngine.Audio;

namespace Mosaic.Audios.Runtime.Core.Channels.Abstractions
{
    [Serializable]
    public class AudioEmitterPoolingData
    {
        public int InitialPoolSize;
        public bool CollectionCheck = true;
        public int DefaultCapacity = 10;
        public int MaxPoolSize = 10;
    }
}
