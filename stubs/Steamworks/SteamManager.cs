// Stand-in for Steamworks.NET's SteamManager component: no Steam client runs here, so Steam never initialises and SteamLogin signs nobody in.
using UnityEngine;

/// <summary>Keeps the Steam API running for the game; made on first use and kept across scene loads.</summary>
public class SteamManager : MonoBehaviour
{
    private static SteamManager instance_;

    public static SteamManager Instance
    {
        get
        {
            if (instance_ == null)
            {
                instance_ = new GameObject("SteamManager").AddComponent<SteamManager>();
                DontDestroyOnLoad(instance_.gameObject);
            }
            return instance_;
        }
    }

    /// <summary>True once the Steam API has started; with no Steam client it never does.</summary>
    public static bool Initialized
    {
        get { return false; }
    }

    /// <summary>Starts the Steam API: with no Steam client running it fails and Initialized stays false.</summary>
    public void init()
    {
        Debug.LogWarning("[Steamworks.NET] SteamAPI init failed: no Steam client is running.");
    }

    /// <summary>Would ask Steam for the signed-in user's ticket: with no Steam client nobody is signed in, so nothing is reported.</summary>
    public void SteamLogin()
    {
    }
}
