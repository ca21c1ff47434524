/*
 * Dialog for the society's qqGroup number. Players with societyPrivilegeId below 3 get an editable
 * field and a save button that checks the number and sends it to the server; others see the number
 * read-only. Both views have a button that passes the stored number to CCSDKManager.addQQGroup.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAGuildAddQQGroupBoard : PRIVORAMaskBehaviour
{
    [SerializeField]
    private Button btnClose_;
    [SerializeField]
    private GameObject leaderObj_;
    [SerializeField]
    private InputField input_;
    [SerializeField]
    private Button btnSave_;
    [SerializeField]
    private Button btnGoto_;
    [SerializeField]
    private GameObject normalObj_;
    [SerializeField]
    private Text groupNum_;
    [SerializeField]
    private Button btnEnter_;
    [SerializeField]
    private string desc_;

    private PRIVORASociety tempSociety_;

    /// <summary>
    /// Set while a save request is in flight, so repeated taps start no second request; it is
    /// cleared on both server error and success.
    /// </summary>
    private bool updateClick = false;

    private void Start()
    {
        btnSave_.onClick.AddListener(OnSaveClick);
        btnClose_.onClick.AddListener(OnCloseClick);
        btnGoto_.onClick.AddListener(OnGotoClick);
        btnEnter_.onClick.AddListener(OnGotoClick);
        tempSociety_ = DFCGM.current.PRIVORAPlayerClub.society;
        // Privilege ids below 3 get the editing panel and the rest the read-only one; only the
        // active panel is filled with the existing number.
        leaderObj_.SetActive(DFCGM.current.PRIVORAPlayerClub.societyPrivilegeId < 3);
        normalObj_.SetActive(DFCGM.current.PRIVORAPlayerClub.societyPrivilegeId >= 3);
        if (tempSociety_ != null && !string.IsNullOrEmpty(tempSociety_.qqGroup)) {
            if (DFCGM.current.PRIVORAPlayerClub.societyPrivilegeId < 3) {
                input_.text = tempSociety_.qqGroup;
            } else {
                groupNum_.text = desc_ + tempSociety_.qqGroup;
            }
        }
    }

    private void OnSaveClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");

        if (string.IsNullOrEmpty(input_.text))
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("QQ群号不能为空！"), 1.5f);
            return;
        }

        long groupNumber;
        // long.TryParse accepts leading and trailing spaces, so " 123 " passes and is trimmed
        // before sending, while "0", "-5" and non-digit text are rejected.
        if (!long.TryParse(input_.text, out groupNumber) || groupNumber <= 0)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("QQ群号格式不正确！"), 1.5f);
            return;
        }

        StartCoroutine(IEUpdateQQGroup());
    }

    IEnumerator IEUpdateQQGroup()
    {
        if (updateClick)
            yield break;

        updateClick = true;

        var wrapper= new PRIVORAUpdateQQGroupWrapper();
        wrapper.societyId = DFCGM.current.PRIVORAPlayerClub.societyId;
        wrapper.qqGroup = input_.text.Trim();
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            updateClick = false;
            yield break;
        }

        wrapper.syncToMemory();
        yield return new WaitForEndOfFrame();
        CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("保存成功！"), 1.5f);
        updateClick = false;
    }

    private void OnCloseClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");

        UIDFCExtend.PRIVORAClose(this.transform, true);
    }

    private void OnGotoClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");

        if (string.IsNullOrEmpty(tempSociety_.qqGroup))
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("公会还没有添加QQ群！"), 1.5f);
            return;
        }

        CCSDKManager.current.addQQGroup(tempSociety_.qqGroup.Trim());
    }
}
