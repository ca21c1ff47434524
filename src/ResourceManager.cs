using UnityEngine;

/// <summary>
/// Loads an asset by path and hands back a live copy of it, for screens that place the copy
/// themselves.
/// </summary>
public class ResourceManager
{
    /// <summary>
    /// A copy of the asset at path, or null when there is no such asset.
    /// </summary>
    public T Load<T>(string path) where T : Object
    {
        T asset = PRIVORAGameManager.loadAsset<T>(path);
        if (asset == null)
        {
            return null;
        }
        return Object.Instantiate(asset);
    }
}
