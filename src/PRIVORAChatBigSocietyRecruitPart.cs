/*
 * Shows a society recruit card and lets the player apply to join. LoadSocietyRecruit fills the
 * texts and, when a support club is set, its icon. The apply coroutine first asks whether the
 * society needs approval, then either sends an application or joins directly, and hides the button
 * only after the chosen request succeeds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
public class PRIVORAChatBigSocietyRecruitPart : MonoBehaviour
{
    [SerializeField]
    protected Text SocietyName_;
    [SerializeField]
    protected Text SocietyTop_;
    [SerializeField]
    protected Text SocietyText_;
    [SerializeField]
    protected Image SocietySupportClubImage_;
    [SerializeField]
    protected Button SocietyApplyBtn_;

    private PRIVORAChatSocietyRecruitMsg msg_;

    private void Start()
    {
        SocietyApplyBtn_.onClick.AddListener(SendApplyMsgClick);
    }
    public void LoadSocietyRecruit(PRIVORAChatSocietyRecruitMsg msg)
    {
        msg_ = msg;
        SocietyName_.text = msg.societyName;
        SocietyTop_.text = string.Format("公会TOP{0}", msg.societyRank);
        SocietyText_.text = msg.societyText;

        // With no support club id the previous sprite is kept, which matters when the row is
        // reused.
        if (msg.supportClubId > 0)
        {
            PRIVORASocietyIcons PRIVORASocietyIcons_ = PRIVORAEntityFactory.create<PRIVORASocietyIcons>(msg.supportClubId);
            SocietySupportClubImage_.sprite = CMM.current.ui.createSprite<PRIVORASocietyIcons>(PRIVORASocietyIcons_.societyResId);
        }
    }

    private void SendApplyMsgClick()
    {
        // A player whose club is already in a society gets a message and no request is sent.
        if (DFCGM.current.PRIVORAPlayerClub.societyId > 0)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("俱乐部已加入公会"), 1.5f);
            return;
        }

        StartCoroutine(SendApplyMsg());
    }
    protected IEnumerator SendApplyMsg()
    {
        var reqGetApply = new PRIVORAGetSocietyIsApprovalWrapper();
        reqGetApply.societyId = msg_.societyId;
        yield return StartCoroutine(reqGetApply.sync());
        if (reqGetApply.hasServerError)
        {
            yield break;
        }
        reqGetApply.syncToMemory();

        // A value of 1 means an administrator must approve, so an application is filed; any other
        // value joins at once.
        if (reqGetApply.isApproval == 1)
        {
            var req = new PRIVORAApplyForSocietyWrapper();
            req.societyId = msg_.societyId;
            yield return StartCoroutine(req.sync());
            if (req.hasServerError)
            {
                yield break;
            }
            req.syncToMemory();
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("需要公会管理员审批，请耐心等待"), 1.5f);
            yield return new WaitForEndOfFrame();
        }
        else
        {
            var req = new PRIVORAJoinSocietyWrapper();
            req.societyId = msg_.societyId;
            yield return StartCoroutine(req.sync());
            if (req.hasServerError)
            {
                yield break;
            }
            req.syncToMemory();
        }
        // Server errors leave through the early breaks above, so the button stays visible for
        // another try.
        SocietyApplyBtn_.gameObject.SetActive(false);
        yield break;

    }
    /// <summary>
    /// Padding added to the rect height; a 120 high card reports 150.
    /// </summary>
    protected float addY = 30;
    public float AutoHeight
    {
        get
        {
            float h = this.GetComponent<RectTransform>().sizeDelta.y+addY;
            return h;
        }
    }
}
