/*
 * Row for one selected member that reuses the base member display and adds a mail button. The
 * button shows only when the privilege id is below 3 and the row is not the viewer's own club. A
 * click rechecks that condition and opens the system mail board prefilled with the club's
 * identity.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuildSelectedPlayerItem : GuildMemberItem {

	[SerializeField]
	protected Button buttonMail_;
	// Use this for initialization
	public void Start () {
		buttonMail_.onClick.AddListener (buttonMail_click);
	}
	
	public void loadData(SocietyClub societyClub){
		base.loadData (societyClub, 0);
		//0:社长  1:副社长  2:队员
		bool isPrivileged = GM.current.playerClub.societyPrivilegeId < 3;
		//是否显示按钮
		buttonMail_.gameObject.SetActive(isPrivileged && societyClub_.id != GM.current.playerClub.id);
	}

	//发送邮件
	private void buttonMail_click(){
		//0:社长  1:副社长  2:队员
		if (GM.current.playerClub.societyPrivilegeId < 3 && societyClub_.id != GM.current.playerClub.id) {
			CMM.current.playSoundEffect ("Audio/hitButton");
			//系统邮件
			SysSendMailItem board = CMM.current.ui.show<SysSendMailItem> ();
			// The mail item carries only the club's badge, border, id and name.
			MailItem mailItem = new MailItem ();
			mailItem.badgeId = societyClub_.badgeId;
			mailItem.borderId = societyClub_.borderId;
			mailItem.clubId = societyClub_.id;
			mailItem.clubName = societyClub_.name;
			board.onLoad (mailItem);
		}
	}
}
