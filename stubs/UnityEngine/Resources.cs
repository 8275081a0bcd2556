// Stand-in for Unity's Resources (engine not available here): assets the host registered under their paths.
using System;

namespace UnityEngine
{
    public sealed class Resources
    {
        public static Object Load(string path)
        {
            Object o;
            return StandIn.resources.TryGetValue(path, out o) && o ? o : null;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            var o = Load(path);
            return o != null && systemTypeInstance.IsInstanceOfType(o) ? o : null;
        }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

        public static void UnloadAsset(Object assetToUnload) { }
    }
}
