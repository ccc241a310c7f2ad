/*
 * Wraps an object pool of emitters for one channel. Each created emitter is its own GameObject
 * with an AudioSource, starts inactive and is parented under the channel's agent. Taking an
 * emitter activates and counts it; returning one deactivates and uncounts it. CanGet compares that
 * count with MaxPoolSize, and the channel uses the answer to choose between the pool and its
 * recycler. Initialize builds the pool, so it must run before Get, Release or Dispose.
 */
using Mosaic.Audios.Runtime.Core.Channels.Abstractions;
using Mosaic.Audios.Runtime.Core.Emitters;
using Mosaic.Audios.Runtime.Core.Emitters.Abstractions;
using Mosaic.Factory.Runtime.Abstractions;
using Mosaic.Factory.Runtime.Pools;
using PurrNet;
using UnityEngine;

namespace Mosaic.Audios.Runtime.Core.Channels
{
    public class AudioEmitterPool : IAudioEmitterPool
    {
        /// <summary>
        /// Null until Initialize runs.
        /// </summary>
        private IObjectPool<IAudioEmitter> _pool;
        private readonly IAudioChannel _audioChannel;
        
        private readonly bool _collectionCheck;
        private readonly int _defaultCapacity;
        private readonly int _initialPoolSize;
        private readonly int _maxPoolSize;

        /// <summary>
        /// Counts the emitters handed out and not yet returned, kept up to date by OnGet and
        /// OnRelease.
        /// </summary>
        private int _activeObjects;
        
        public AudioEmitterPool(IAudioChannel channel, AudioEmitterPoolingData data)
        {
            _audioChannel = channel;
            // Pooling data left null by deserialization takes the default pooling values.
            data ??= new AudioEmitterPoolingData();
            
            _collectionCheck = data.CollectionCheck;
            _defaultCapacity = data.DefaultCapacity;
            _initialPoolSize = data.InitialPoolSize;
            _maxPoolSize = data.MaxPoolSize;
        }
        
        /// <summary>
        /// Its defaults equal the AudioEmitterPoolingData field defaults, so both constructors give
        /// the same pool when nothing is set.
        /// </summary>
        public AudioEmitterPool(IAudioChannel channel, 
            bool collectionCheck = true, 
            int defaultCapacity = 10, 
            int initialPoolSize = 0,
            int maxPoolSize = 10)
        {
            _audioChannel = channel;
            
            _collectionCheck = collectionCheck;
            _defaultCapacity = defaultCapacity;
            _maxPoolSize = maxPoolSize;
            _initialPoolSize = initialPoolSize;
        }

        public void Initialize()
        {
            _pool = new ObjectPool<IAudioEmitter>(
                createFunc: OnCreate,
                actionOnGet: OnGet,
                actionOnRelease: OnRelease,
                actionOnDestroy: OnDestroy,
                collectionCheck: _collectionCheck,
                defaultCapacity: _defaultCapacity,
                maxSize: _maxPoolSize
            );
            
            // Populate receives InitialPoolSize. Any emitters it creates go through OnCreate,
            // which needs the channel agent to exist already.
            _pool.Populate(_initialPoolSize);
        }
        
        private IAudioEmitter OnCreate()
        {
            // Passing typeof(AudioSource) adds the AudioSource component together with the
            // GameObject.
            GameObject emitterObject = new GameObject("AudioEmitter", typeof(AudioSource));
            emitterObject.transform.SetParent(_audioChannel.Agent.transform);
            // Starts inactive; OnGet activates the emitter when it is handed out.
            emitterObject.SetActive(false);
            
            AudioEmitter emitter = emitterObject.AddComponent<AudioEmitter>();
            // The channel is assigned before emitter.Initialize runs.
            emitter.Channel = _audioChannel;
            emitter.Initialize();
            return emitter;
        }

        private void OnGet(IAudioEmitter audioEmitter)
        {
            audioEmitter.GameObject.SetActive(true);
            _activeObjects++;
        }

        private void OnRelease(IAudioEmitter audioEmitter)
        {
            audioEmitter.GameObject.SetActive(false);
            _activeObjects--;
        }

        private void OnDestroy(IAudioEmitter audioEmitter)
        {
            // The second check uses Unity's overloaded bool conversion on Object. An emitter whose
            // GameObject is already destroyed, for example together with its parent agent, is
            // therefore skipped.
            if (audioEmitter != null && audioEmitter.GameObject)
            {
                UnityProxy.Destroy(audioEmitter.GameObject);
            }
        }

        public IAudioEmitter Get()
        {
            return _pool.Get();
        }

        public bool CanGet()
        {
            // Example: with MaxPoolSize 10 and 10 emitters out, this returns false. The channel
            // then turns to its recycler, unless the request prefers immediate playback.
            return _activeObjects < _maxPoolSize;
        }

        public void Release(IAudioEmitter audioEmitter)
        {
            _pool.Release(audioEmitter);
        }

        public void Dispose()
        {
            _pool.Dispose();
        }
    }
}
