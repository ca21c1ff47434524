/*
 * Shows the league-match reward steps for activity 7. On Start it wires the recharge button and
 * loads the activity once, either hiding the time label when endTimeType is 1 or showing the date
 * range. It then clears the list and adds one LeagueMatchRewardItem per step. The recharge button
 * plays the click sound and opens leagueRaceTableBoard.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LeagueMatchRewardBoard : MonoBehaviour
{
    [SerializeField] protected Button rechargeBtn_;
    [SerializeField] protected Text timeText_;
    [SerializeField] protected RectTransform content_;

    void Start()
    {
        rechargeBtn_.onClick.AddListener(rechargeClick);
        onload();
    }

    public void onload()
    {
        StartCoroutine(received());
    }

    IEnumerator received()
    {
        LeagueMatchRewardWrapper req = new LeagueMatchRewardWrapper();
        req.activityId = 7;
        yield return StartCoroutine(req.sync());
        if (req.hasServerError)
        {
            yield break;
        }
        req.syncToMemory();

        if (req.endTimeType == 1)
        {
            timeText_.gameObject.SetActive(false);
        }
        else
        {
            timeText_.text = string.Format("{0}至{1}", req.startTime, req.endTime);
        }

        // Clears any existing rows so that calling onload again rebuilds the list instead of
        // adding duplicates.
        content_.CCRemoveAllChildren();
        int count = req.steps.Length;
        for (int i = 0; i < count; i++)
        {
            CMM.current.ui.show<LeagueMatchRewardItem>(content_).loadData(req.steps[i]);
        }
    }

    void rechargeClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<leagueRaceTableBoard>();

    }
}
