/*
 * Lets the player cycle through the club's owned secretary outfits with wrap-around and shows the
 * selected one. loadInfo finds the current outfit id's position in the shared club state and calls
 * show to fill the panel. Each forward or back click moves that position and writes the new id
 * into the club state at once. It then starts a server request, refreshes the panel and plays a
 * short effect. isExe blocks further clicks until the request coroutine ends.
 */
using System.Collections;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAAssistantJerseyNormalReplacement : PRIVORAAssistantJerseyReplacement
{
    /// <summary>
    /// Guards against overlapping switches; cleared when the server call ends, with or without
    /// error, or at once when there is only one outfit.
    /// </summary>
    private bool isExe;

    public override void loadInfo()
    {
        assistantJerseys = PRIVORAEntityFactory.createBySource<PRIVORAAssistantJerseyFashion>();
        // Keeps the first matching index; if no id matches, tmpIdUseForBadge_ keeps its earlier
        // value, 0 on first load.
        for (int i = 0, _count = DFCGM.current.PRIVORAPlayerClub.secretaryCloths.Length; i < _count; ++i)
        {
            if (DFCGM.current.PRIVORAPlayerClub.secretaryClothId == DFCGM.current.PRIVORAPlayerClub.secretaryCloths[i])
            {
                tmpIdUseForBadge_ = i;
                break;
            }
        }

        show();
    }

    private void show()
    {
        // When the selected id has no source entry, the details group is hidden and the tip shown
        // instead.
        assistantJersey = assistantJerseys.FirstOrDefault(a => a.id == DFCGM.current.PRIVORAPlayerClub.secretaryCloths[tmpIdUseForBadge_]);
        group_.SetActive(assistantJersey != null);
        tip_.SetActive(assistantJersey == null);
        if (assistantJersey != null)
        {
            clothLogoIcon_.sprite = CMM.current.ui.createSprite<PRIVORAAssistantJerseyFashion>(assistantJersey.badgeId);
            clothLogoText_.text = assistantJersey.name;
            // One-based display, e.g. index 1 of 5 outfits reads "2/5".
            numberText_.text = (tmpIdUseForBadge_ + 1) + "/" + DFCGM.current.PRIVORAPlayerClub.secretaryCloths.Length;
            memoText_.text = assistantJersey.memo;
            if (dressingRoomGrilBoard_ != null)
            {
                dressingRoomGrilBoard_.SetAssistantJersey3DObj();
            }
        }
    }

    public override void goForwardClick()
    {
        if (!isExe)
        {
            isExe = true;

            // A single outfit leaves nothing to switch to, so the guard is released here or later
            // clicks would stay blocked.
            if (DFCGM.current.PRIVORAPlayerClub.secretaryCloths.Length == 1)
            {
                CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("没有更多球衣！"), 1.5f);
                CMM.current.playSoundEffect("Audio/waringEffect");
                isExe = false;
                return;
            }


            CMM.current.playSoundEffect("Audio/hitButton");

            // Wraps: with 3 outfits index 2 becomes 0, otherwise index+1.
            if (tmpIdUseForBadge_ < DFCGM.current.PRIVORAPlayerClub.secretaryCloths.Length - 1)
            {
                tmpIdUseForBadge_++;
            }
            else if (tmpIdUseForBadge_ == DFCGM.current.PRIVORAPlayerClub.secretaryCloths.Length - 1)
            {
                tmpIdUseForBadge_ = 0;
            }

            // The request runs in the background; the local id and panel below update without
            // waiting for it.
            StartCoroutine(requestClothId(DFCGM.current.PRIVORAPlayerClub.secretaryCloths[tmpIdUseForBadge_]));

            var _currCloth = assistantJerseys.FirstOrDefault(a => a.id == DFCGM.current.PRIVORAPlayerClub.secretaryCloths[tmpIdUseForBadge_]);
            // Uses the listed id even when it has no entry in the source data.
            DFCGM.current.PRIVORAPlayerClub.secretaryClothId = DFCGM.current.PRIVORAPlayerClub.secretaryCloths[tmpIdUseForBadge_];
            show();
            StartCoroutine(menoAnimator());
        }
    }

    public override void goBackClick()
    {
        if (!isExe)
        {
            isExe = true;

            if (DFCGM.current.PRIVORAPlayerClub.secretaryCloths.Length == 1)
            {
                CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("没有更多球衣！"), 1.5f);
                CMM.current.playSoundEffect("Audio/waringEffect");
                isExe = false;
                return;
            }


            CMM.current.playSoundEffect("Audio/hitButton");

            // Wraps: with 3 outfits index 0 becomes 2, otherwise index-1.
            if (tmpIdUseForBadge_ > 0 && (DFCGM.current.PRIVORAPlayerClub.secretaryCloths.Length - 1) != 0)
            {
                tmpIdUseForBadge_--;
            }
            else if (tmpIdUseForBadge_ == 0)
            {
                tmpIdUseForBadge_ = DFCGM.current.PRIVORAPlayerClub.secretaryCloths.Length - 1;
            }

            StartCoroutine(requestClothId(DFCGM.current.PRIVORAPlayerClub.secretaryCloths[tmpIdUseForBadge_]));

            var _currCloth = assistantJerseys.FirstOrDefault(a => a.id == DFCGM.current.PRIVORAPlayerClub.secretaryCloths[tmpIdUseForBadge_]);
            DFCGM.current.PRIVORAPlayerClub.secretaryClothId = DFCGM.current.PRIVORAPlayerClub.secretaryCloths[tmpIdUseForBadge_];
            show();
            StartCoroutine(menoAnimator());
        }
    }

    private IEnumerator requestClothId(int clothId)
    {
        PRIVORAReviseSecretaryClothIdWrapper _wrapper = new PRIVORAReviseSecretaryClothIdWrapper();
        _wrapper.secretaryClothId = clothId;
        // On server error syncToMemory is skipped, but the guard is still released so the buttons
        // respond again.
        yield return StartCoroutine(_wrapper.sync());
        if (_wrapper.hasServerError)
        {
            isExe = false;
            yield break;
        }
        _wrapper.syncToMemory();
        isExe = false;
    }
}
