/*
 * Confirming plays a click sound and runs a coroutine. It reads the starting cards from the
 * LineupBoard found among the parents and sends their ids and odds as one request. Only when the
 * server reports no error does it store the reply and close the board.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Skill setting board of the lineup: on confirm it sends the skill odds of every starting card, for
/// the side the club plays as, and closes.
/// </summary>
public class SkillSettingBoard : CCMaskBehaviour
{
    [SerializeField]
    protected Button confirmButton_;

    private LineupBoard lineupBoard_;
    /// <summary>
    /// Blocks a second send while one is in flight. It is cleared as soon as the request returns,
    /// so a failed send can be confirmed again.
    /// </summary>
    private bool isExe;

    void Start()
    {
        confirmButton_.onClick.AddListener(confirmButton_click);
        lineupBoard_ = UIExtend.CCFindInParents<LineupBoard>(transform);
    }

    public void confirmButton_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(confirmButton_clickIE());
    }

    IEnumerator confirmButton_clickIE()
    {
        if (isExe)
        {
            yield break;
        }
        isExe = true;
        Card[] lineupCards = lineupBoard_.generateStartingCards();
        List<int> cardIds = new List<int>();
        List<int> odds = new List<int>();
        for (int i = 0; i < lineupCards.Length; i++)
        {
            cardIds.Add(lineupCards[i].id);
            // cardIds and odds stay index-aligned, one entry per starting card.
            odds.Add(GM.current.playerClub.isGuest ? lineupCards[i].skillGuestOdds : lineupCards[i].skillHomeOdds);
        }
        var serverData = new SetCardSkillOddsWrapper();
        serverData.homeOrGuest = GM.current.playerClub.isGuest ? 1 : 0;
        serverData.cards = cardIds.ToArray();
        serverData.odds = odds.ToArray();
        yield return StartCoroutine(serverData.sync());
        isExe = false;
        if (serverData.hasServerError)
        {
            yield break;
        }
        serverData.syncToMemory();
        transform.CCClose(true);
    }
}
