/*
 * Drives the lineup button: a click may fetch the lineup formation from the server, syncs the club
 * lineup and opens the lineup board with it. The red dot lights when any of five lineup-related
 * global flags is set, and it is hidden on enable.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BtnLineup : CCButtonClickBehaviour
{
    [SerializeField]
    private Image redImage;

    void OnEnable()
    {
        redImage.gameObject.SetActive(false); //因为是单例界面 所以不能每次打开都要加载，所以才用了以下的这个东西的
    }

    void Update()
    {
        if (CCGlobalVariable.notifyFormation||CCGlobalVariable.notifyLineupFormation || CCGlobalVariable.notifyLineupPlacementBallers || CCGlobalVariable.notifyLineupSkill || CCGlobalVariable.notifyLineupTactics)
        {
            redImage.gameObject.SetActive(true);
            CCGlobalVariable.notifyFormation = false;
        }
    }
    protected override IEnumerator SyncClick()
    {
        GM.current.resetLastShowBoard();

        // 上阵球员
        if (GM.current.playerClub.GetRentCards(LineupMatchType.None) != null)
        {
            // The formation is fetched only when GetRentCards returns non-null; a server error
            // ends the click without opening the board.
            var cmd = new GetLineupFormationWrapper();
            yield return StartCoroutine(cmd.sync());
            if (cmd.hasServerError) yield break;

            cmd.syncToMemory();
            cmd = null;            
        }

        // Runs after the optional fetch so the board receives the updated lineup.
        GM.current.playerClub.syncLineup();

        CMM.current.ui.showScale<LineupBoard>().loadData(
            GM.current.playerClub.lineup,
            GM.current.playerClub.lineupGuest,
            GM.current.playerClub.cards,
            LineupMatchType.None,
            MatchType.None  //没有用
            );

        yield return new WaitForEndOfFrame();
        yield return null;
    }
}
