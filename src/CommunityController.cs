using System;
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
        // After the first match a new club names itself (guide 201, reported by the naming board): the
        // beach guide opens the naming board, as PRIVORACommunityController opens its own for guide 1.
        if (!GM.current.playerClub.needGuide(201))
        {
            CMM.current.ui.show<GuideShaTan>();
        }
        // Else the board that the player last left the menu from is opened again, as
        // PRIVORACommunityController does with DFCGM.lastShowBoard (these boards all sit in the
        // default folder).
        else if (GM.current.lastShowBoard != null)
        {
            CMM.current.ui.show(Type.GetType(GM.current.lastShowBoard));
        }
    }

    void OnDestroy()
    {
        if (GM.IsAlive && GM.current.communityController == this)
        {
            GM.current.communityController = null;
        }
    }
}
