/*
 * Fills a content container with one CupMatchAllInfoCell per cup match each time the object is
 * enabled. It clears the container, requests every match summary from the server, syncs the
 * response into memory and adds the cells one per frame. OnUpdate reruns the same load, and cells
 * call it when their countdown ends. The rule button opens a LeagueRule board loaded with the
 * cup-match rules.
 */
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Networking;
using LitJson;
using UnityEngine;

public class CupMatchAllInfoBorad : CCMaskBehaviour
{
    [SerializeField]
    protected Transform content;
    [SerializeField]
    protected Button RuleBtn;

    void Awake()
    {
        RuleBtn.onClick.AddListener(RuleClick);
    }

    void OnEnable()
    {
        StartCoroutine(loadData());
    }

    IEnumerator loadData()
    {
        // Clearing first means a repeated enable or OnUpdate call replaces the cells rather than
        // appending to them.
        content.CCRemoveAllChildren();

        var request = new GetAllCupMatchInfo();
        yield return StartCoroutine(request.sync());
        // On a server error the container stays empty, because it was already cleared above.
        if (request.hasServerError)
        {
            yield break;
        }

        request.syncToMemory();

        for (var i = 0; i < request.allMatchBaseInfo.Length; i++)
        {
            CMM.current.ui.show<CupMatchAllInfoCell>(content).loadData(request.allMatchBaseInfo[i]);
            // Waiting for the end of the frame after each cell spreads cell creation across
            // frames.
            yield return new WaitForEndOfFrame();
        }
    }

    IEnumerator loadGuildData()
    {
        var request = new getAllSocietyCupMatchInfo();
        yield return StartCoroutine(request.sync());
        if (request.hasServerError)
        {
            yield break;
        }

        request.syncToMemory();

        for (var i = 0; i < request.allMatchBaseInfo.Length; i++)
        {
            CMM.current.ui.show<CupMatchAllInfoCell>(content).loadData(request.allMatchBaseInfo[i], true);
            yield return new WaitForEndOfFrame();
        }
    }

    public void OnUpdate()
    {
        OnEnable();
    }

    void RuleClick()
    {
        var showRecordboard = CMM.current.ui.show<LeagueRule>();
		CMM.current.playSoundEffect ("Audio/hitButton");
        showRecordboard.load(RuleType.CupMatch);
        showRecordboard.setTitleText("杯赛规则");
    }
}
