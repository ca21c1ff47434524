/*
 * Drives one team's sign-up button, whose look and click result depend on the match stage and the
 * team's curStage. LoadData stores the wrapper, team and turn team id, then picks one of three
 * looks: a plain sign-up button for curStage 1 during sign-up, an outlined button for curStage 2,
 * and grey text otherwise. SignUpClick re-checks the same conditions and opens a player chooser,
 * the selected-players board, or a short message.
 */
using UnityEngine;
using UnityEngine.UI;
using UniLinq;

public class PRIVORAGuildLeagueSignUpTeamItem : MonoBehaviour
{
	[SerializeField]
	protected Button BtnSignUp_;
	[SerializeField]
	protected Image ImageSignUp_;
	[SerializeField]
	protected Sprite[] ButtonBg_;
	[SerializeField]
	protected Text BtnSignUpText_;
	[SerializeField]
	protected Outline SignUpOutline_;

	PRIVORAGetSocietyMatchStatusWrapper wrapper_;
	PRIVORASocietyMatchTeam team_;
	int turnTeamId_;//将要转阶的teamId ,只有此id 为要报名的id
	void Start ()
	{
		BtnSignUp_.onClick.AddListener(SignUpClick);
	}
	
	/// <summary>
	/// Relies on wrapper_ and team_ set by LoadData; a click before LoadData has no data to check.
	/// </summary>
	void SignUpClick(){
		CMM.current.playSoundEffect("Audio/hitButton");
		//点击前判断是否该team可以报名
		if(wrapper_.stage == PRIVORAGuildMatchStage.GLSignUp && team_.curStage == 1)
		{
			//点击时候判断是否是要转阶的id ,只有此id为可报名
			if(team_.teamId != turnTeamId_ &&  turnTeamId_ >0)
			{
				// Another team is blocked only when a turn id is set (greater than 0) and differs
				// from this team.
				CMM.current.ui.showSingletonMessage(DFCI.DFClocalize(string.Format("请先报{0}队！" ,turnTeamId_)) , 1.5f);
				return;
			}
			// Privilege ids below 3 may open the player chooser; everyone else gets the
			// leader-and-deputy message.
			if(DFCGM.current.PRIVORAPlayerClub.societyPrivilegeId < 3)
			{
				PRIVORAGuildChoosePlayerBoard PRIVORAGuildChoosePlayerBoard = CMM.current.ui.show<PRIVORAGuildChoosePlayerBoard>("Prefabs/UI/Guild/");
				PRIVORAGuildChoosePlayerBoard.SetTeamId(team_.teamId);
				PRIVORAGuildChoosePlayerBoard.LoadData(wrapper_,false);
			}
			else 
			{
				CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("公会战由会长和副会长进行报名") , 1.5f);
			}
		}
		else if(wrapper_.stage == PRIVORAGuildMatchStage.GLSignUp && team_.curStage == 2)
		{
			// A team already at curStage 2 during sign-up opens the read-only selected players
			// view for that team.
			PRIVORAGuildSelectedPlayerBoard PRIVORAGuildSelectedPlayerBoard = CMM.current.ui.show<PRIVORAGuildSelectedPlayerBoard>("Prefabs/UI/Guild/");
			PRIVORAGuildSelectedPlayerBoard.SetTeamId(team_.teamId);
			PRIVORAGuildSelectedPlayerBoard.LoadData(false);
		}
		else if((int)wrapper_.stage > 1 && (team_.curStage ==1 || team_.curStage ==6))
		{
			// Stages above 1 with a team at curStage 1 or 6 report that sign-up time has passed;
			// any other combination reports a stage mismatch.
			CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("报名时间已过") , 1.5f);
		}else{
			CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("阶段不匹配") , 1.5f);
		}
	}

	public void LoadData(PRIVORASocietyMatchTeam team ,PRIVORAGetSocietyMatchStatusWrapper wrapper,int turnTeamId){
		wrapper_ = wrapper;
		team_ = team;
		turnTeamId_ = turnTeamId;
	if(wrapper.stage == PRIVORAGuildMatchStage.GLSignUp && team.curStage == 1)
		{
			this.SignUpOutline_.enabled = false;
			ImageSignUp_.sprite = ButtonBg_[0];
			BtnSignUpText_.color = Color.black; 
			// Rich text colours the sign-up word white while the team number keeps the black text
			// colour set just above.
			BtnSignUpText_.text =string.Format("{0}队\n<color=white>报名</color>" ,DFCGM.current.PRIVORAPlayerClub.getCapitalizationNum( team_.teamId));
		}
		else if(wrapper_.stage == PRIVORAGuildMatchStage.GLSignUp && team.curStage == 2)
		{
			ImageSignUp_.sprite = ButtonBg_[1];
			this.SignUpOutline_.enabled = true;
			BtnSignUpText_.text = string.Format("{0}队" ,DFCGM.current.PRIVORAPlayerClub.getCapitalizationNum( team_.teamId));
		}
		else
		{
			ImageSignUp_.sprite = ButtonBg_[0];
			this.SignUpOutline_.enabled = false;
			// Only this branch sets ImageSignUp_.color, and the stage-2 branch leaves the text
			// colour as it was.
			ImageSignUp_.color = Color.black;
			BtnSignUpText_.text =string.Format("{0}队\n报名" ,DFCGM.current.PRIVORAPlayerClub.getCapitalizationNum( team_.teamId));
			BtnSignUpText_.color = Color.grey;
		}
	}
}
