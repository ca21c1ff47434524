/*
 * Bag board for debris items: Start waits frame by frame for the player club, then initialises;
 * every enable reloads.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using SimpleJson;
using UnityEngine.EventSystems;

public class DebrisBagBoard : BagBoard
{
    private IEnumerator Start()
    {
        while (GM.current.playerClub == null)
        {
		    yield return new WaitForEndOfFrame ();
        }
        this.init(BagItemType.DebrisBagItem);
    }

    private void OnEnable()
    {
        reload();
    }
}
