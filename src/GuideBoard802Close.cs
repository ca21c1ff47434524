/*
 * Closes the card bag board and reports lineup strength first if it changed. Click calls
 * beforeClose on a parent CardBagBoard and sets background music from the saved SysDiskData flag.
 * It then reads the guest (1) and home (0) lineup ability totals and compares them with the values
 * the board stored. Only a difference starts updateLineupAbility, which sends both totals to the
 * server and calls OnClick on success. Otherwise base.Click closes at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GuideBoard802Close : CCBoardCloseController
{
    protected override void Click()
    {
        // When the parent is not a CardBagBoard, the ability comparison is skipped and the board
        // closes directly.
        CardBagBoard lineupBoard = transform.parent.GetComponent<CardBagBoard>();
        if (lineupBoard != null)
        {
            lineupBoard.beforeClose();
        }

        // With no saved data, or a flag of 0, background music is enabled.
        SysDiskData sysDiskData = DiskDataFactory.createFromDisk<SysDiskData>(CMM.current.gameConfig.channelId + "_" + CMM.current.user.areaId + "_" + CMM.current.user.accountId + "_" + "SysDiskData");
        if (sysDiskData != null)
        {
            if (sysDiskData.flagOfBackgroudMusic == 0)
            {
                CMM.current.backgroudMusic.enabled = true;
            }
            else
            {
                CMM.current.backgroudMusic.enabled = false;
            }
        }
        else
        {
            CMM.current.backgroudMusic.enabled = true;
        }


        if (lineupBoard != null)
        {
            int guestTatolAbility = GM.current.playerClub.getLineupCardsAbillity(1);
            int homeTatolAbility = GM.current.playerClub.getLineupCardsAbillity(0);
            // The sync runs when either total changed; if neither changed, the board
            // closes without sending anything.
            if (guestTatolAbility != lineupBoard.oldGuestTatolAbility || homeTatolAbility != lineupBoard.oldHomeTatolAbility)
            {
                StartCoroutine(updateLineupAbility(guestTatolAbility, homeTatolAbility));
            }
            else
            {
                base.Click();
            }
        }
        else
        {
            base.Click();
        }
    }

    IEnumerator updateLineupAbility(int guestTatolAbility, int homeTatolAbility)
    {
        {
            UpdateLineupAbilityWrapper updateLineupAbilityWrapper = new UpdateLineupAbilityWrapper();
            updateLineupAbilityWrapper.guestTatolAbility = guestTatolAbility;
            updateLineupAbilityWrapper.homeTatolAbility = homeTatolAbility;
            yield return StartCoroutine(updateLineupAbilityWrapper.sync());//可能有UI 锁

            // On a server error the coroutine ends without OnClick, so the board is not closed.
            if (updateLineupAbilityWrapper.hasServerError)
            {
                yield break;
            }

            updateLineupAbilityWrapper.syncToMemory();
        }
        OnClick();
    }
}
