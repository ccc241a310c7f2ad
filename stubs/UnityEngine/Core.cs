// Stand-in for the Unity engine (UnityEngine): math, logging, randomness, curves and the
// serialization attributes that src/ uses.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new(0f, 0f, 0f);

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public static class Mathf
    {
        public static float Log10(float f) => (float)Math.Log10(f);
        public static float Max(float a, float b) => a > b ? a : b;
        public static float Clamp01(float value) => value < 0f ? 0f : value > 1f ? 1f : value;
    }

    public static class Random
    {
        private static readonly System.Random _random = new();

        /// <summary>
        /// The maximum is excluded.
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive) =>
            minInclusive < maxExclusive ? _random.Next(minInclusive, maxExclusive) : minInclusive;

        /// <summary>
        /// NextDouble never reaches 1, so this gives [0, 1). Unity's Random.value can also return
        /// 1.
        /// </summary>
        public static float value => (float)_random.NextDouble();
    }

    /// <summary>
    /// Writes to the console.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine($"Warning: {message}");
        public static void LogError(object message) => Console.WriteLine($"Error: {message}");
    }

    public class AnimationCurve
    {
        private readonly (float Time, float Value)[] _keys;

        private AnimationCurve(params (float Time, float Value)[] keys)
        {
            _keys = keys;
        }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve((timeStart, valueStart), (timeEnd, valueEnd));
        }

        /// <summary>
        /// Linear between keys, clamped to the first and last key.
        /// </summary>
        public float Evaluate(float time)
        {
            if (time <= _keys[0].Time) return _keys[0].Value;
            for (var i = 1; i < _keys.Length; i++)
            {
                var (start, end) = (_keys[i - 1], _keys[i]);
                if (time <= end.Time)
                    return start.Value + (end.Value - start.Value) * (time - start.Time) / (end.Time - start.Time);
            }

            return _keys[^1].Value;
        }
    }

    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();
        void OnAfterDeserialize();
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeReference : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
        public int order { get; set; }
    }

    public enum RuntimeInitializeLoadType
    {
        AfterSceneLoad,
        BeforeSceneLoad
    }

    /// <summary>
    /// The stand-in does not call marked methods: the host calls them, as the engine would.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
        public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType)
        {
        }
    }
}
