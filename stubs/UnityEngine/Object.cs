// Stand-in for the Unity engine (UnityEngine): the object model. Not the engine; only the members
// that src/ calls, enough for the library to run outside Unity.
using System;
using System.Collections;
using System.Collections.Generic;

#pragma warning disable CS0660, CS0661
namespace UnityEngine
{
    /// <summary>
    /// Base of every engine object. As in the engine, a destroyed object compares equal to null.
    /// </summary>
    public class Object
    {
        public string name { get; set; }
        internal bool IsDestroyed { get; private set; }

        /// <summary>
        /// Destroys at once rather than at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj) obj.OnDestroyed();
        }

        /// <summary>
        /// The stand-in has no scenes to unload, so every object already survives scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        internal virtual void OnDestroyed()
        {
            IsDestroyed = true;
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x), yNull = IsNull(y);
            return xNull || yNull ? xNull && yNull : ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) => !(x == y);

        public static implicit operator bool(Object exists) => !IsNull(exists);

        private static bool IsNull(Object obj) => ReferenceEquals(obj, null) || obj.IsDestroyed;
    }

    public sealed class GameObject : Object
    {
        private readonly List<Component> _components = new();

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = Attach(new Transform());
            foreach (var type in components)
                Attach((Component)Activator.CreateInstance(type));
        }

        public T AddComponent<T>() where T : Component, new() => Attach(new T());

        /// <summary>
        /// Returns a real null when no component of the type is attached.
        /// </summary>
        public T GetComponent<T>() where T : Component => (T)_components.Find(component => component is T);

        /// <summary>
        /// As in the engine, deactivating stops the coroutines of the object's behaviours.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (!value) EngineLoop.StopCoroutines(this);
        }

        internal override void OnDestroyed()
        {
            base.OnDestroyed();
            EngineLoop.StopCoroutines(this);
            foreach (var component in _components)
                component.OnDestroyed();
            foreach (var child in transform.Children.ToArray())
                Destroy(child.gameObject);
        }

        private T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            _components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public class Transform : Component
    {
        internal readonly List<Transform> Children = new();

        /// <summary>
        /// World position; a parent does not move its children in the stand-in.
        /// </summary>
        public Vector3 position { get; set; }
        public Transform parent { get; private set; }

        public void SetParent(Transform parent)
        {
            this.parent?.Children.Remove(this);
            this.parent = parent;
            parent?.Children.Add(this);
        }
    }

    public class MonoBehaviour : Component
    {
        public Coroutine StartCoroutine(IEnumerator routine) => EngineLoop.StartCoroutine(this, routine);

        public void StopCoroutine(Coroutine routine) => EngineLoop.StopCoroutine(routine);
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour Owner;
        internal readonly IEnumerator Routine;
        internal bool Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Owner = owner;
            Routine = routine;
        }
    }

    /// <summary>
    /// A yield that holds its coroutine while keepWaiting is true.
    /// </summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset()
        {
        }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> _predicate;

        public WaitWhile(Func<bool> predicate)
        {
            _predicate = predicate;
        }

        public override bool keepWaiting => _predicate();
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// As the engine's serializer does, leaves no serialized array, list, string or
        /// [Serializable] class field null.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            var instance = new T();
            AssetLoading.FillSerializedDefaults(instance, 0);
            return instance;
        }
    }
}
