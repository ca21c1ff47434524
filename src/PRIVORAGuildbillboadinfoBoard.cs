/*
 * Edits a guild's notice text. LoadData fills the input field, and Save sends the text to the
 * server. After the server accepts it, the coroutine updates the parent guild board and destroys
 * this board.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAGuildbillboadinfoBoard: PRIVORAMaskBehaviour
{
    [SerializeField]
    protected Button SaveButton_;
    [SerializeField]
    protected InputField GuildbillboardinfoText_;
    public Transform boardParent_;
    /// <summary>
    /// Set while a save request is in flight, so repeated clicks start no second request; it is
    /// cleared on a server error so the player can retry.
    /// </summary>
    bool isExe = false;
    void Awake()
    {
        SaveButton_.onClick.AddListener(this.OnSaveClick);
    }
    public void LoadData(string billboard)
    {
        GuildbillboardinfoText_.text = billboard;
    }
    void OnSaveClick()
    {
        // Text made only of whitespace is rejected, but non-empty text is sent untrimmed.
        if (GuildbillboardinfoText_.text.Trim() != "")
        {
            StartCoroutine(SendMsg(GuildbillboardinfoText_.text));
        }
        else
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("输入内容为空"), 1.5f);
        }
    }
    IEnumerator SendMsg(string billboard)
    {
        if (isExe) yield break;
        isExe = true;
        CMM.current.playSoundEffect("Audio/hitButton");
        var cmd = new PRIVORAChangeDeclarationWrapper();
        cmd.declaration = billboard;
        yield return StartCoroutine(cmd.sync());
        if (cmd.hasServerError)
        {
            isExe = false;
            yield break;
        }
        cmd.syncToMemory();
        yield return new WaitForEndOfFrame();
        // boardParent_ must hold a PRIVORAGuildBoard; its notice text is refreshed only after the
        // server accepted the change.
        boardParent_.GetComponent<PRIVORAGuildBoard>().refreshBillText(billboard);
        isExe = false;
        // The board closes only on success; after a server error it stays open with the typed
        // text.
        DestroyImmediate(gameObject);
    }
}
