/*
 * Holds notice key strings and waits for the player's club to load. Start waits frame by frame
 * until the club exists with a non-empty name. getEnergyTime syncs the energy-time wrapper with
 * the server and copies the result to memory only when no server error occurred.
 */
using UnityEngine;
using System.Collections;


public class NoticeAwake : MonoBehaviour {

    /// <summary>
    /// The fields are public, so the inspector can override these keys; the initializers are only
    /// defaults.
    /// </summary>
    public string energy12 = "energy12";
    public string energy18 = "energy18";
    public string energy21 = "energy21";
    public string onlineReminder = "onlineReminder";
    public string drawCard = "drawCard";
    public string energy = "energy";
    public string skillPoint = "skillPoint";
    public string store9 = "store9";
    public string store21 = "store21";

    IEnumerator Start()
    {
        while (true)
        {
            if (GM.current.playerClub == null || string.IsNullOrEmpty(GM.current.playerClub.name))
                yield return new WaitForEndOfFrame();
            else
                break;
        }
    }

    public  void initLocalNotice()
    {
    }
    IEnumerator getEnergyTime()
    {
        GetEnergyTimeWrapper getEnergyTimeWrapper = new GetEnergyTimeWrapper();
        yield return StartCoroutine(getEnergyTimeWrapper.sync());
        // On a server error nothing is written to memory.
        if (getEnergyTimeWrapper.hasServerError)
        {
            yield break;
        }
        getEnergyTimeWrapper.syncToMemory();
    }


}
