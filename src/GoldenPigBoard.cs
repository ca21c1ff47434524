/*
 * Start wires the button and syncs the info for activity 18, then shows its start and end time.
 * The button opens GoldenAwardsBoard only for clubs above level 7.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GoldenPigBoard : MonoBehaviour
{
    [SerializeField] protected Text timeText_;
    [SerializeField] protected Button gotoBtn_;

    void Start ()
    {
        gotoBtn_.onClick.AddListener (gotoClick);

        onLoad ();
    }

    public void onLoad ()
    {
        StartCoroutine (received ());
    }

    IEnumerator received ()
    {
        GoldenPigActivityInfoWrapper info = new GoldenPigActivityInfoWrapper ();
        info.activityId = 18; //活动ID
        // If the server reports an error, nothing is stored and the time text stays as it was.
        yield return StartCoroutine (info.sync ());
        if (info.hasServerError)
            yield break;

        info.syncToMemory ();

        timeText_.text = string.Format ("{0}至{1}", info.startTime, info.endTime);
    }

    void gotoClick ()
    {
        CMM.current.playSoundEffect ("Audio/hitButton");
        // For example, a level 7 club sees the 1.5 second notice and nothing opens.
        if (GM.current.playerClub.level <= 7) {
            CMM.current.ui.showSingletonMessage (l.localize("俱乐部等级达到8级后开放此功能"), 1.5f);
            return;
        }
        CMM.current.ui.show<GoldenAwardsBoard> ();
    }
}
