/*
 * Opens the lineup board from the guild rent screen. When GetRentCards returns non-null, the
 * lineup formation is first fetched from the server and stored, and a server error stops the board
 * from opening. Otherwise the board opens straight away with the club's home and guest lineups and
 * cards, flagged as coming from the rent board.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GuildRentSettingItem : MonoBehaviour
{
    [SerializeField]
    Button settingBtn_;
    void Start()
    {
        settingBtn_.onClick.AddListener(settingClick);
    }
    void settingClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(setting());
    }

    IEnumerator setting()
    {
        if (GM.current.playerClub.GetRentCards(LineupMatchType.None) != null)
        {
            GetLineupFormationWrapper getLineupFormationwrapper = new GetLineupFormationWrapper();
            yield return StartCoroutine(getLineupFormationwrapper.sync());
            if (getLineupFormationwrapper.hasServerError)
            {
                yield break;
            }
            getLineupFormationwrapper.syncToMemory();
            getLineupFormationwrapper = null;
        }
        LineupBoard board = CMM.current.ui.showScale<LineupBoard>();
        board.fromRentBoard = true;
        board.loadData(GM.current.playerClub.lineup, GM.current.playerClub.lineupGuest, GM.current.playerClub.cards, LineupMatchType.None, MatchType.None);
        yield return new WaitForEndOfFrame();
    }
}
