/*
 * One team button in the battle panel's team row. LoadData stores the team and the owning panel,
 * then labels the button. TeamClick either asks the owner to show this team or reports it as not
 * signed up. RefreshSelectState highlights the button whose id matches the team the owner is
 * showing.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAGuildLeagueBattleTeamItem : MonoBehaviour
{
    [SerializeField]
    protected Button BtnTeam_;
    [SerializeField]
    protected Image ImageTeam_;
	[SerializeField]
	protected Image ImageSelect_;
	[SerializeField]
	protected Text BtnTeamText_;

	PRIVORAGuildLeagueBattle guildLeagueBattle_;
	PRIVORASocietyMatchTeam team_;

	private void Start()
	{
		BtnTeam_.onClick.AddListener(TeamClick);
	}

    void TeamClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");

		// Same eligibility rule the owner uses when choosing a default team: curStage above 2 and
		// not 6.
		if (team_.curStage > 2&&team_.curStage!= 6)
		{
            guildLeagueBattle_.RefreshData(team_.teamId);
        }
		else
		{
			CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("该队伍未报名！"), 1.5f);
        }
	}

	public void LoadData(PRIVORASocietyMatchTeam team, PRIVORAGuildLeagueBattle guildLeagueBattle)
	{
		guildLeagueBattle_ = guildLeagueBattle;
		team_ = team;

		BtnTeamText_.text = string.Format(DFCI.DFClocalize("{0}队"), DFCGM.current.PRIVORAPlayerClub.getCapitalizationNum(team_.teamId));
		BtnTeamText_.fontSize = 22;

        // Ineligible teams are greyed once here, and nothing later restores their colors.
        if(team_.curStage < 3 || team_.curStage == 6)
		{
			ImageTeam_.color = Color.black;
			BtnTeamText_.color = Color.grey;
		}
	}
    
	public void RefreshSelectState(int showTeamId)
	{
		ImageSelect_.gameObject.SetActive(team_.teamId == showTeamId);
        // The selected team's label grows from 22 to 24.
        BtnTeamText_.fontSize = team_.teamId == showTeamId ? 24: 22;
    }
}
