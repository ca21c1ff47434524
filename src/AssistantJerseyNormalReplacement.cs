/*
 * Lets the player step through the club's owned regular jerseys, which are held as a list of ids,
 * with wrap-around, and saves each choice locally and on the server. loadInfo finds the position
 * of the saved id and calls show, which fills the shared panel from the matching source entry. The
 * click handlers move the index, save the choice, redraw and play the base class effect, while
 * isExe ignores further clicks until the server request ends. These jerseys have no expiry and no
 * countdown.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UniLinq;

public class AssistantJerseyNormalReplacement : AssistantJerseyReplacement
{
    /// <summary>
    /// Set when a click is accepted; cleared by an early rejection or when requestClothId finishes.
    /// </summary>
    private bool isExe;

    public override void loadInfo() 
    {
        assistantJerseys = CCEntityFactory.createBySource<AssistantJersey>();

        // If no listed id matches the saved one, tmpIdUseForBadge_ keeps the value it already had,
        // which is zero on the first load.
        for (int i = 0, len = GM.current.playerClub.secretaryCloths.Length; i < len; ++i)
        {
            if (GM.current.playerClub.secretaryClothId == GM.current.playerClub.secretaryCloths[i])
            {
                tmpIdUseForBadge_ = i;
                break;
            }
        }

        show();
    }

    void show()
    {
        // A listed id with no source entry hides the panel and shows the tip.
        assistantJersey = this.assistantJerseys.FirstOrDefault(a => a.id == GM.current.playerClub.secretaryCloths[tmpIdUseForBadge_]);

        group_.SetActive(assistantJersey != null);
        tip_.SetActive(assistantJersey == null);

        if (assistantJersey != null)
        {
            clothLogoIcon_.sprite = CMM.current.ui.createSprite<AssistantJersey>(assistantJersey.badgeId);
            clothLogoText_.text = assistantJersey.name;
            // The position is 1-based, so index 0 of 4 jerseys shows 1/4.
            numberText_.text = (tmpIdUseForBadge_ + 1) + "/" + GM.current.playerClub.secretaryCloths.Length;
            memoText_.text = assistantJersey.memo;

            if (dressingRoomGrilBoard_ != null)
            {
                dressingRoomGrilBoard_.ShowAbillity();
            }
        }
    }

    /// <summary>
    /// Advances to the next jersey and wraps from the last to the first; a single jersey shows a
    /// warning instead.
    /// </summary>
    public override void goForwardClick()
    {
        if (!isExe)
        {
            isExe = true;

            if (GM.current.playerClub.secretaryCloths.Length == 1)
            {
                CMM.current.ui.showSingletonMessage(l.localize("没有更多球衣！"), 1.5f);
                CMM.current.playSoundEffect("Audio/waringEffect");

                isExe = false;
                return;
            }

            CMM.current.playSoundEffect("Audio/hitButton");

            if (tmpIdUseForBadge_ < GM.current.playerClub.secretaryCloths.Length - 1)
            {
                tmpIdUseForBadge_++;
            }
            else if (tmpIdUseForBadge_ == GM.current.playerClub.secretaryCloths.Length - 1)
            {
                tmpIdUseForBadge_ = 0;
            }

            // isExe stays set until this request ends, so clicks are ignored meanwhile; the local
            // id is updated immediately.
            StartCoroutine(requestClothId(GM.current.playerClub.secretaryCloths[tmpIdUseForBadge_]));

            var cloth = this.assistantJerseys.FirstOrDefault(a => a.id == GM.current.playerClub.secretaryCloths[tmpIdUseForBadge_]);

            // Uses the listed id even when it has no entry in the source data.
            GM.current.playerClub.secretaryClothId = GM.current.playerClub.secretaryCloths[tmpIdUseForBadge_];
            GM.current.playerClub.syncLineup();

            show();

            StartCoroutine(menoAnimator());
        }
    }

    /// <summary>
    /// Steps backwards and wraps from index 0 to the last jersey; with 4 jerseys, index 0 becomes
    /// 3.
    /// </summary>
    public override void goBackClick()
    {
        if (!isExe)
        {
            isExe = true;

            if (GM.current.playerClub.secretaryCloths.Length == 1)
            {
                CMM.current.ui.showSingletonMessage(l.localize("没有更多球衣！"), 1.5f);
                CMM.current.playSoundEffect("Audio/waringEffect");

                isExe = false;
                return;
            }

            CMM.current.playSoundEffect("Audio/hitButton");

            if (tmpIdUseForBadge_ > 0 && GM.current.playerClub.secretaryCloths.Length - 1 != 0)
            {
                tmpIdUseForBadge_--;
            }
            else if (tmpIdUseForBadge_ == 0)
            {
                tmpIdUseForBadge_ = GM.current.playerClub.secretaryCloths.Length - 1;
            }

            StartCoroutine(requestClothId(GM.current.playerClub.secretaryCloths[tmpIdUseForBadge_]));

            var cloth = this.assistantJerseys.FirstOrDefault(a => a.id == GM.current.playerClub.secretaryCloths[tmpIdUseForBadge_]);

            GM.current.playerClub.secretaryClothId = GM.current.playerClub.secretaryCloths[tmpIdUseForBadge_];
            GM.current.playerClub.syncLineup();

            show();

            StartCoroutine(menoAnimator());
        }
    }

    /// <summary>
    /// On a server error the reply is not written to memory; on either path isExe is cleared so
    /// clicks work again.
    /// </summary>
    IEnumerator requestClothId(int clothId)
    {
        ReviseSecretaryClothIdWrapper wrapper = new ReviseSecretaryClothIdWrapper();
        wrapper.secretaryClothId = clothId;
        yield return StartCoroutine(wrapper.sync());

        if (wrapper.hasServerError)
        {
            isExe = false;

            yield break;
        }

        wrapper.syncToMemory();

        isExe = false;
    }
}
