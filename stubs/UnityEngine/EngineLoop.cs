// Stand-in for the Unity engine (UnityEngine): the frame loop that the engine runs and the host's
// part drives here by calling Step once a frame.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
    /// <summary>
    /// Runs one frame at a time: audio, then coroutines, then the continuations posted to the main
    /// thread's SynchronizationContext.
    /// </summary>
    public static class EngineLoop
    {
        private static readonly List<Coroutine> _coroutines = new();
        private static readonly List<AudioSource> _sources = new();
        private static FrameSynchronizationContext _context = new();

        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            _sources.RemoveAll(source => !source);
            foreach (var source in _sources.ToArray())
                source.Advance(deltaTime);

            // Coroutines started during this frame wait for the next one.
            foreach (var coroutine in _coroutines.ToArray())
            {
                if (coroutine.Done || coroutine.Routine.Current is CustomYieldInstruction { keepWaiting: true })
                    continue;
                Resume(coroutine);
            }

            RunOnFrame(_context.RunPosted);
        }

        /// <summary>
        /// Forgets every coroutine, source, pending continuation and Resources asset, as a fresh
        /// start of the engine would.
        /// </summary>
        public static void Reset()
        {
            foreach (var coroutine in _coroutines)
                coroutine.Done = true;
            _coroutines.Clear();
            _sources.Clear();
            // What an earlier run posts late goes to the old context, which no frame runs.
            _context = new FrameSynchronizationContext();
            Resources.Assets.Clear();
            Time.deltaTime = 0f;
        }

        internal static void Register(AudioSource source) => _sources.Add(source);

        /// <summary>
        /// Runs the routine at once up to its first yield.
        /// </summary>
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine(owner, routine);
            _coroutines.Add(coroutine);
            Resume(coroutine);
            return coroutine;
        }

        /// <summary>
        /// Stopping a finished coroutine, or the one running at this moment, is allowed.
        /// </summary>
        internal static void StopCoroutine(Coroutine coroutine)
        {
            if (coroutine == null) return;
            coroutine.Done = true;
            _coroutines.Remove(coroutine);
        }

        internal static void StopCoroutines(GameObject gameObject)
        {
            foreach (var coroutine in _coroutines.ToArray())
            {
                if (ReferenceEquals(coroutine.Owner.gameObject, gameObject))
                    StopCoroutine(coroutine);
            }
        }

        private static void Resume(Coroutine coroutine)
        {
            var running = false;
            RunOnFrame(() =>
            {
                try
                {
                    running = coroutine.Routine.MoveNext();
                }
                catch (Exception exception)
                {
                    // As in the engine, an exception is logged and ends only its coroutine.
                    Debug.LogError(exception);
                }
            });

            if (!running) StopCoroutine(coroutine);
        }

        /// <summary>
        /// Code run by the frame sees the engine's SynchronizationContext, so an await inside it
        /// comes back on the frame.
        /// </summary>
        private static void RunOnFrame(Action action)
        {
            var previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(_context);
            try
            {
                action();
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }

        private sealed class FrameSynchronizationContext : SynchronizationContext
        {
            private readonly ConcurrentQueue<(SendOrPostCallback Callback, object State)> _posted = new();

            public override void Post(SendOrPostCallback d, object state) => _posted.Enqueue((d, state));

            public override SynchronizationContext CreateCopy() => this;

            /// <summary>
            /// Runs what was posted before this frame; what those post in turn waits for the next.
            /// </summary>
            public void RunPosted()
            {
                for (var count = _posted.Count; count > 0 && _posted.TryDequeue(out var item); count--)
                    item.Callback(item.State);
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }
}
