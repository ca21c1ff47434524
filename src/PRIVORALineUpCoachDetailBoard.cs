/*
 * Shows one coach's details and lets the player make that coach chief coach or assistant. LoadData
 * fills the portrait, quality art, identity label, buff lines, country and club, and stores the
 * coach in coach_, which both button handlers read; it has to run before either button is clicked.
 * Clicking a role the coach does not already hold starts SetCoachIdentity, which syncs with the
 * server, writes the result to memory, shows a message and closes the board.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORALineUpCoachDetailBoard : PRIVORAMaskBehaviour
{
    [SerializeField]
    protected Image quality_;
    [SerializeField]
    protected Image qualityBadge_;
    [SerializeField]
    protected Text identity_;
    [SerializeField]
    protected Image headIcon_;
    [SerializeField]
    protected Text name_;
    [SerializeField]
    protected Text[] buffs_;
    [SerializeField]
    protected GameObject self_;
    [SerializeField]
    protected Button btnChiefCoach_;
    [SerializeField]
    protected Button btnAssistant_;
    [SerializeField]
    protected Text country_;
    [SerializeField]
    protected Text club_;

    /// <summary>
    /// Indexed by coach.identity - 1, so non-normal coaches are expected to carry an identity from
    /// 1 to 3.
    /// </summary>
    private string[] identitys_ = new string[] { "主教练", "助教", "外教" };
    private PRIVORACoach coach_;

    private void Start()
    {
        btnChiefCoach_.onClick.AddListener(OnSetChiefCoachClick);
        btnAssistant_.onClick.AddListener(OnSetAssistantClick);
    }

    public void LoadData(PRIVORACoach coach)
    {
        // An empty coach or one with no positive id leaves the board and coach_ unchanged.
        if (coach == null || coach.id <= 0)
        {
            return;
        }
        coach_ = coach;

        // The frame sprite id is the quality plus 100, while the badge uses the bare quality;
        // quality 3 gives 103 in CoachQuality/ and 3 in CoachSkillQuality/.
        quality_.sprite = CMM.current.ui.createSprite("CoachQuality/", (int)coach.quality + 100);
        qualityBadge_.sprite = CMM.current.ui.createSprite("CoachSkillQuality/", (int)coach.quality);
        int headIcon = DFCGM.current.PRIVORAPlayerClub.getCoachHeadIcon(coach);
        headIcon_.sprite = CMM.current.ui.createSprite("CoachHeadIcon/", headIcon);

        identity_.gameObject.SetActive(!coach.IsNormalCoach);
        if (!coach.IsNormalCoach) identity_.text = DFCI.MatchCodelocalize(identitys_[coach.identity - 1]);

        name_.text = coach.name;

        // Every buff slot is rewritten by its index, with normal coaches using the normal buff
        // text.
        for (int index = 0, Length = buffs_.Length;  index < Length; ++index)
        {
            buffs_[index].text = coach.IsNormalCoach ? coach.GetNormalBuffText(index) : coach.GetBuffText(index, true);
        }

        // The role buttons appear only when ownerType is 0; white marks the role the coach already
        // holds and black the one it does not.
        self_.SetActive(coach_.ownerType == 0);
        if (coach_.ownerType == 0)
        {
            btnChiefCoach_.image.color = coach_.IsChiefCoach ? Color.white : Color.black;
            btnAssistant_.image.color = coach_.IsAssistantCoach ? Color.white : Color.black;
        }

        country_.text = DFCI.DFClocalize("国家：") + coach.Country;
        club_.text = DFCI.DFClocalize("俱乐部：") + coach.Club;
    }

    protected void OnSetChiefCoachClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        if (coach_.IsChiefCoach)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("已经是主教练了"), 1.5f);
            return;
        }
        StartCoroutine(SetCoachIdentity(1));
    }

    protected void OnSetAssistantClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        if (coach_.IsAssistantCoach)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("已经是助教了"), 1.5f);
            return;
        }
        StartCoroutine(SetCoachIdentity(2));
    }

    /// <summary>
    /// Blocks a second request while one is pending; it is cleared on a server error and after
    /// success.
    /// </summary>
    private bool isExe;
    /// <summary>
    /// Identity 1 makes the coach chief coach and 2 makes it assistant, matching the two click
    /// handlers.
    /// </summary>
    private IEnumerator SetCoachIdentity(int identity)
    {
        if(isExe)
        {
            yield break;
        }
        isExe = true;
        PRIVORASetCoachIdentityWrapper sync = new PRIVORASetCoachIdentityWrapper();
        sync.coachId = coach_.id;
        sync.identity = identity;
        yield return StartCoroutine(sync.sync());
        if(sync.hasServerError)
        {
            isExe = false;
            yield break;
        }
        // Memory is updated only after a successful sync; the board then closes after the message.
        sync.syncToMemory();
        if(identity == 1)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("主教练设置成功！"), 1.5f);
        }
        else if(identity == 2)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("助教设置成功！"), 1.5f);
        }
        isExe = false;
        UIDFCExtend.PRIVORAClose(transform, true);    
    }
}
