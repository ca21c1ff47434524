/*
 * Shows one club's row in a guild match member list. loadData stores the club, match and isMe
 * flag; it fills name, rank info, border, job, VIP, level, points and result text, and shows the
 * mail button only when the privilege check passes. Clicking the row asks the server for the
 * club's visiting-card flag, then opens the share board or a notice. The mail button opens a mail
 * composer addressed to that club.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class PRIVORAMatchGuildMemberItem : MonoBehaviour {

	[SerializeField]
	protected Text memberNameText_;
	
	[SerializeField]
	protected Transform clubBorderTrans_;

	[SerializeField]
	protected GameObject clubBorder_;

	[SerializeField]
	protected Text jobText_;

	protected string[] jobs = { "会长", "副会长", "会员", "新人" };

	[SerializeField]
	protected Text vipText_;

	[SerializeField]
	protected Text clubLvlText_;

	[SerializeField]
	protected Text resultText_;

	[SerializeField]
	protected Text pointText_;

	[SerializeField]
	protected Button itemButton_;

	[SerializeField]
	protected Button buttonMail_;

	[SerializeField]
	protected PRIVORAOneOnOneRankInfo oneOnOneRankInfo_;

    private PRIVORAMatchSocietyClub societyClub_;

    private PRIVORAMatchSociety matchSociety_;

	private bool isMe_;

    private void Awake() {
        itemButton_.onClick.AddListener(click);
		buttonMail_.onClick.AddListener (buttonMail_click);
    }
	public void loadData(PRIVORAMatchSocietyClub societyClub, PRIVORAMatchSociety matchSociety, bool isMe) {
		isMe_ = isMe;
        societyClub_ = societyClub;
        matchSociety_ = matchSociety;
        if (societyClub_ != null)
        {
            memberNameText_.text = societyClub_.name;
			if (oneOnOneRankInfo_ != null)
				oneOnOneRankInfo_.LoadRankData (societyClub.id);
			
            DFCGM.current.PRIVORAPlayerClub.loadBorder(
                societyClub.id, 
                societyClub.borderId, 
                societyClub.badgeId, 
                clubBorderTrans_.transform);

			// Privilege ids 1 to 4 map to jobs[0] to jobs[3], so id 2 reads jobs[1]; any other id
			// leaves the job text as it was.
			int job = (int)societyClub_.societyPrivilegeId;
			if(job>0 && job<=4)
				jobText_.text = DFCI.MatchCodelocalize(jobs[job-1]);
            vipText_.text = societyClub_.vipLevel.ToString();
            clubLvlText_.text = societyClub_.level.ToString();
			pointText_.text = societyClub_.singlePoint.ToString();
			// Needs at least three elements, which are placed in the order 0, 2, 1, so the text's
			// second number takes element 2 and its third takes element 1.
			if(societyClub_.singleResult!=null && societyClub_.singleResult.Length > 2)
				resultText_.text = string.Format (DFCI.MatchCodelocalize("{0}胜{1}负{2}平"), societyClub_.singleResult [0], societyClub_.singleResult [2], societyClub_.singleResult [1]);
            
			// 会长 / 副会长
			buttonMail_.gameObject.SetActive (DFCGM.current.PRIVORAPlayerClub.societyPrivilegeId < 3 
				&& societyClub_.id != DFCGM.current.PRIVORAPlayerClub.id && isMe_);
        }
	}

	// 邮件按钮被点击
	private void buttonMail_click()
	{
		// 会长 / 副会长
		if (DFCGM.current.PRIVORAPlayerClub.societyPrivilegeId < 3 
			&& societyClub_.id != DFCGM.current.PRIVORAPlayerClub.id && isMe_) {
			// Reached only when the loadData visibility condition still holds for the current club
			// privilege; the mail item is then filled with the row's club identity.
			CMM.current.playSoundEffect ("Audio/hitButton");
			var mails = CMM.current.ui.showPRIVORAScale<PRIVORASysSendMailItem> ("Prefabs/UI/Mail/");
			var mail = new PRIVORAMailItem();
			mail.badgeId = societyClub_.badgeId;
			mail.borderId = societyClub_.borderId;
			mail.clubId = societyClub_.id;
			mail.clubName = societyClub_.name;
			mails.onLoad (mail);
		}
	}
	
	protected void click() {
		CMM.current.playSoundEffect ("Audio/hitButton");
        StartCoroutine(OnClick());
    }

    private IEnumerator OnClick() {
		PRIVORAGetVisitingCardFalgWrapper sWrapper = new PRIVORAGetVisitingCardFalgWrapper ();
		sWrapper.visitedClubId = societyClub_.id;
		yield return this.StartCoroutine (sWrapper.sync ());
		// On a server error nothing is shown.
		if (sWrapper.hasServerError) {
			yield break;
		}
		sWrapper.syncToMemory ();

		// A flag of 0, or the row being the player's own club, opens the share board with both
		// server flags; otherwise a short notice is shown.
		if (sWrapper.visitCardFlag == 0 || DFCGM.current.PRIVORAPlayerClub.id == societyClub_.id) {
			CMM.current.ui.showPRIVORAScale<PRIVORAShareBoard> ("Prefabs/UI/Share/").onLoad (societyClub_.id, sWrapper.visitCardFlag, sWrapper.doubleFlag);
		} else {
			CMM.current.ui.showSingletonMessage (DFCI.DFClocalize ("对方未开启名片"), 1.5f);
		}
    }
}
