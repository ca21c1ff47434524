/*
 * Collects free-text feedback. Once the player club is loaded, the confirm button is wired. Input
 * that is blank or contains any forbidden word is rejected with a message and a warning sound;
 * otherwise it is uploaded and the board swaps itself for a thanks board.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class OpinionBoard : CCMaskBehaviour {
    [SerializeField]
    protected Text inputText_;
    [SerializeField]
    protected Button confirmButton_;
    IEnumerator Start()
    {
        // Polls each frame until the player club exists, so clicks before then do nothing.
        while (GM.current.playerClub == null) {
            yield return new WaitForEndOfFrame();
        }
        confirmButton_.onClick.AddListener(confirmButtonClick);
    }

    protected void confirmButtonClick()
    {
        if (inputText_.text.Trim() == "")
        {            
            CMM.current.ui.showSingletonMessage(l.localize("输入的内容为空！"), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
            return;
        }
        bool isClean = true;
        // Checks every ForbidWord entry against the trimmed text; a single match is enough to
        // block sending.
        foreach (var forbidWord in CCEntityFactory.createBySource<ForbidWord>())
        {
            if (inputText_.text.Trim().Contains(forbidWord.character))
            {
                isClean = false;
            }
        }
        if (isClean)
        {
            StartCoroutine(OnConformButtonClick());
        }
        else
        {
            CMM.current.ui.showSingletonMessage(string.Format(l.localize("输入内容包含不文明字符!或不能识别符号")), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
        }
    }
    IEnumerator OnConformButtonClick()
    {
        OpinionWrapper sync = new OpinionWrapper();
        sync.opinionContent = inputText_.text;
        yield return StartCoroutine(sync.sync());
        // On a server error the board stays open with its input kept; only success stores the
        // result and moves on.
        if (sync.hasServerError) yield break;
        sync.syncToMemory();
        CMM.current.ui.show<OpinionThanksBoard>();
        transform.CCClose();
    }
}
