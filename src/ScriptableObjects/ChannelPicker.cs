/*
 * Wraps the channel key that AudioAsset exposes as ChannelKey and that FromAsset copies into the
 * request.
 */
using System;
using Mosaic.Audios.Runtime.Core.Channels.Abstractions;
using Mosaic.Audios.Runtime.Core.Channels.Master.Abstractions;
using Mosaic.Audios.Runtime.ScriptableObjects;
using UnityEngine;

namespace Mosaic.Audios.Runtime.ScriptableObjects
{
    [Serializable]
    public class ChannelPicker
    {
        public string Key;
    }
}
