using UnityEngine;

/// <summary>
/// The controller of the plain mode's main menu (the Community scene); GM keeps it as
/// communityController while the scene is up.
/// </summary>
public class CommunityController : MonoBehaviour
{
    void Awake()
    {
        GM.current.communityController = this;
    }

    void Start()
    {
        // A match may have left the time scale changed.
        Time.timeScale = 1;
        CMM.current.playBackgroudMusicFestival();
        CMM.current.backgroudMusic.loop = true;
    }

    void OnDestroy()
    {
        if (GM.IsAlive && GM.current.communityController == this)
        {
            GM.current.communityController = null;
        }
    }
}
