// Stand-in for the Unity engine (asset bundles): there is no bundle format here, so loading a bundle gives null,
// as Unity does for a file that is missing or not a bundle.
using System;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        private AssetBundle() { }

        public bool isStreamedSceneAssetBundle { get { return false; } }

        public static AssetBundle LoadFromFile(string path) { return null; }
        public static AssetBundle LoadFromFile(string path, uint crc) { return null; }
        public static AssetBundle LoadFromFile(string path, uint crc, ulong offset) { return null; }
        public static AssetBundle LoadFromMemory(byte[] binary) { return null; }
        public static AssetBundle LoadFromMemory(byte[] binary, uint crc) { return null; }
        public static AssetBundle LoadFromStream(System.IO.Stream stream) { return null; }
        public static void UnloadAllAssetBundles(bool unloadAllObjects) { }
        public static AssetBundle[] GetAllLoadedAssetBundles() { return new AssetBundle[0]; }

        public bool Contains(string name) { return false; }
        public Object LoadAsset(string name) { return null; }
        public Object LoadAsset(string name, Type type) { return null; }
        public T LoadAsset<T>(string name) where T : Object { return null; }
        public Object[] LoadAllAssets() { return new Object[0]; }
        public Object[] LoadAllAssets(Type type) { return new Object[0]; }
        public T[] LoadAllAssets<T>() where T : Object { return new T[0]; }
        public string[] GetAllAssetNames() { return new string[0]; }
        public string[] GetAllScenePaths() { return new string[0]; }
        public void Unload(bool unloadAllLoadedObjects) { }
    }
}
