/*
 * Start polls at each frame end until DFCGM.current has a player club with a non-empty name, then
 * finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PRIVORANoticeAwake : MonoBehaviour
{
    IEnumerator Start()
    {
        while (DFCGM.current.PRIVORAPlayerClub == null || string.IsNullOrEmpty(DFCGM.current.PRIVORAPlayerClub.name))
        {
            yield return new WaitForEndOfFrame();
        }
    }
    public void initLocalNotice()
    {
    }
}
