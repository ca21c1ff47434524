/*
 * Shows a cup-match group info panel. init sets the title, stores the match, round and group,
 * hides the report button, then starts a coroutine that fetches the group data from the server.
 * The coroutine picks the rank label and report visibility from the returned status and round,
 * then fills content with one row per entry, or one per pair in double-row mode.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORACupMatchGroupInfo : PRIVORAMaskBehaviour {
    [SerializeField]
    protected Text title;
    [SerializeField]
    protected Button report;
    [SerializeField]
    protected RectTransform content;
    [SerializeField]
    protected Text rank;
    [SerializeField]
    protected GameObject tip;
    /// <summary>
    /// The request keys, kept so OnReportClick can open the log for the same group.
    /// </summary>
    private int matchId;
    private int round;
    private int group;

    public void init(int matchId, int round, int group, string rName) {
        this.title.text = DFCI.MatchCodelocalize("小组情报-") + rName;

        this.matchId = matchId;
        this.round = round;
        this.group = group;

        this.report.onClick.AddListener(this.OnReportClick);
        this.report.gameObject.SetActive(false);

        StartCoroutine(iEGroupOnClick(matchId, round, group));
    }

    private IEnumerator iEGroupOnClick(int matchId, int round, int group) {
        getGroupInfoWrapper wrapper = new getGroupInfoWrapper();
        wrapper.matchId = matchId;
        wrapper.round = round;
        wrapper.group = group;
        yield return StartCoroutine(wrapper.sync());
        // On a server error the panel stays as init left it, with the report button hidden and no
        // rows.
        if (wrapper.hasServerError) {
            yield break;
        }
        wrapper.syncToMemory();

        bool isCurrent = false;
        // This branch leaves the report button hidden from init; only a nonzero status shows it.
        if (round == DFCGM.current.PRIVORAPlayerClub.cupMatchSetting.startRound && wrapper.status == 0) {
            this.rank.text = DFCI.MatchCodelocalize("排位赛名次");
            isCurrent = false;
        } else if (wrapper.status == 0) {
            this.report.gameObject.SetActive(false);
            this.rank.text = DFCI.MatchCodelocalize("上轮名次");
            isCurrent = false;
        } else {
            this.report.gameObject.SetActive(true);
            this.rank.text = DFCI.MatchCodelocalize("本轮名次");
            isCurrent = true;
        }

        // Null or empty data shows the tip and ends without building rows.
        if (wrapper.cupGroupInfo != null && wrapper.cupGroupInfo.Length > 0) {
            this.tip.SetActive(false);
        } else {
            this.tip.SetActive(true);
            yield break;
        }

        if (DFCGM.current.PRIVORAPlayerClub.isDoubleRowCupMatchMatch()) {
            // Each item takes entries i and i+1, so 6 entries give 3 items: 0-1, 2-3 and 4-5.
            for (int i = 0; i < wrapper.cupGroupInfo.Length; i += 2) {
                CMM.current.ui.show<PRIVORACupMatchGroupDoubleRowLogItem>("Prefabs/UI/CupMatch/", this.content).loadData(i, wrapper.cupGroupInfo[i], i + 1, wrapper.cupGroupInfo[i + 1], isCurrent);
            }
        } else {
            for (int i = 0, imax = wrapper.cupGroupInfo.Length; i < imax; i++) {
                CMM.current.ui.show<PRIVORACupMatchGroupInfoItem>("Prefabs/UI/CupMatch/", this.content).load(i, wrapper.cupGroupInfo[i], isCurrent);
            }
        }
    }

    private void OnReportClick() {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<PRIVORAQualifyResultLogBoard>("Prefabs/UI/Lineup/").loadCupMatchLogData(this.matchId, this.round, this.group);
    }

    private string getGroupName(int round, int group) {
        string groupName = null;
        // Round 5 maps to A and round 1 to E, so round 3, group 2 gives C2; other rounds add no
        // letter.
        switch (5 - round) {
            case 0:
                groupName = "A";
                break;
            case 1:
                groupName = "B";
                break;
            case 2:
                groupName = "C";
                break;
            case 3:
                groupName = "D";
                break;
            case 4:
                groupName = "E";
                break;
        }
        return DFCI.MatchCodelocalize("小组情报-") + groupName + group;
    }
}
