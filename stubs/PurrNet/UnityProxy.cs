// Stand-in for the PurrNet networking package: only the UnityProxy calls that src/ makes, handed on
// to the engine stand-in.
using UnityEngine;

namespace PurrNet
{
    public static class UnityProxy
    {
        public static void Destroy(Object obj) => Object.Destroy(obj);

        public static void DontDestroyOnLoad(Object target) => Object.DontDestroyOnLoad(target);
    }
}
