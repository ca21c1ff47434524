/*
 * Skill settings board inside a lineup board: Start finds the parent PRIVORALineupBoard, takes its
 * starting cards and adds a setting item for each outfield card that has a first skill. Confirming
 * either closes at once or, when the club's toServer returns true, sends the odds of every
 * starting card to the server and closes only after a successful reply.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class PRIVORASkillSettingBoard : PRIVORAMaskBehaviour
{
    [SerializeField]
    protected RectTransform content_;
    [SerializeField]
    protected Button confirmButton_;

    private PRIVORACard[] lineupCards_;
    private PRIVORALineupBoard lineupBoard_;

    void Start()
    {
        confirmButton_.onClick.AddListener(confirmButton_click);

        lineupBoard_ = this.PRIVORAFindInParents<PRIVORALineupBoard>();

        lineupCards_ = lineupBoard_.generateStartingCards();

        for (int i = 0, length = lineupCards_.Length; i < length; i++)
        {
            // Goalkeepers and cards whose skillId1 is 0 get no item, yet their odds are still sent
            // on confirm.
            if (lineupCards_[i].footballerPosition1 != PRIVORACardPostion.GK
                && lineupCards_[i].skillId1 != 0)
            {
                CMM.current.ui.show<PRIVORASkillSettingCardItem>("Prefabs/UI/Lineup/", content_).loadData(lineupCards_[i], lineupBoard_);
            }
        }
    }

    public void confirmButton_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        if (DFCGM.current.PRIVORAPlayerClub.toServer())
        {
            StartCoroutine(confirmButton_clickIE());
        }
        else
        {
            transform.PRIVORAClose(true);
        }
    }

    IEnumerator confirmButton_clickIE()
    {

        List<int> cardIsList = new List<int>();
        List<int> oddsList = new List<int>();

        for (int i = 0; i < lineupCards_.Length; i++)
        {
            cardIsList.Add(lineupCards_[i].id);
            // Ids and odds are parallel lists in starting order; guest or home odds are chosen by
            // the club's isGuest flag.
            int odds = DFCGM.current.PRIVORAPlayerClub.isGuest ? lineupCards_[i].skillGuestOdds : lineupCards_[i].skillHomeOdds;
            oddsList.Add(odds);
        }

        var serverData = new PRIVORASetCardSkillOddsWrapper();
        serverData.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
        serverData.isTeamMateLineup = DFCGM.current.PRIVORAPlayerClub.isTeamMateLineup ? 1 : 0;
        serverData.cards = cardIsList.ToArray();
        serverData.odds = oddsList.ToArray();


        yield return StartCoroutine(serverData.sync());

        // On a server error the board stays open and memory is not updated.
        if (serverData.hasServerError)
        {
            yield break;
        }

        serverData.syncToMemory();
        transform.PRIVORAClose(true);
        
    }

}
