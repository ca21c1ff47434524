/*
 * Editor for the guild announcement: LoadData fills the field, and save sends non-blank text to
 * the server. On success it updates the parent GuildBoard's text and destroys this editor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniLinq;

public class GuildbillboadinfoBoard : MonoBehaviour
{
    [SerializeField]
    protected Button SaveButton_ = null;

    [SerializeField]
    protected InputField GuildbillboardinfoText_ = null;

    public Transform boardParent_;
    /// <summary>
    /// Set while a save is in flight so extra clicks are ignored; cleared on a server error so the
    /// user can try again.
    /// </summary>
    private bool isExe = false;

    void Awake()
    {
        SaveButton_.onClick.AddListener(OnSaveClick);
    }

    public void LoadData(String billboard)
    {
        GuildbillboardinfoText_.text = billboard;
    }

    private void OnSaveClick()
    {
        if (GuildbillboardinfoText_.text.Trim() != "")
        {
            String playName = GuildbillboardinfoText_.text;
            _ = StartCoroutine(SendMsg(playName));
        }
        else
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(l.localize("输入内容为空"), 1.5f);
        }
    }

    private IEnumerator SendMsg(String billboard)
    {
        if (isExe)
            yield break;
        isExe = true;

        CMM.current.playSoundEffect("Audio/hitButton");
        var wrapper = new ChangeDeclarationWrapper();
        wrapper.declaration = billboard;
        yield return StartCoroutine(wrapper.sync());

        if (wrapper.hasServerError)
        {
            isExe = false;
            yield break;
        }

        wrapper.syncToMemory();

        yield return new WaitForEndOfFrame();
        // boardParent_ must be set and carry a GuildBoard before a save succeeds, or this call
        // fails on a null reference.
        boardParent_.GetComponent<GuildBoard>().refreshBillText(billboard);
        isExe = false;
        // isExe is cleared first, and DestroyImmediate removes the editor in the same frame.
        DestroyImmediate(gameObject);
        yield break;
    }
}
