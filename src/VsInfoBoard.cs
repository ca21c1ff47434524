/*
 * Builds the pre-match versus panel for both teams in Start: badge avatars, names, borders, each
 * starter's name and jersey placed on a pitch layout, and formation names. Pitch positions come
 * from VersusInfo rows whose formationId matches the team's lineup. Those rows are taken in source
 * order and paired with starters by index.
 */
using UnityEngine;
using UnityEngine.UI;
using UniLinq;

public class VsInfoBoard : MonoBehaviour 
{
	[SerializeField]
	private Text[] teamABallerName_;
	[SerializeField]
	private Text[] teamBBallerName_;

	[SerializeField] Image teamAAvatar_;
	[SerializeField] Image teamBAvatar_;

    [SerializeField]
    private Image teamABorder_;
    [SerializeField]
    private Image teamBBorder_;
    
    [SerializeField]
    private Text teamAName_;
	[SerializeField]
	private Text teamBName_;
	
	[SerializeField]
	private Text teamALineup_;
	[SerializeField]
	private Text teamBLineup_;
	
	[SerializeField]
    private Image[] teamAJerseyImage_;
    [SerializeField]
    private Image[] teamBJerseyImage_;


	[SerializeField]
	private Text teamAFormationText_;
	[SerializeField]
	private Text teamBFormationText_;
	
	void Start () 
	{
        ClubTeamLogo ctlA = CCEntityFactory.create<ClubTeamLogo>(CoreGameManager.current.teamA.data.badgeId);

        teamAAvatar_.sprite = CMM.current.ui.createSprite((ClassType)ctlA.resType, ctlA.resId);

        ClubTeamLogo ctlB = CCEntityFactory.create<ClubTeamLogo>(CoreGameManager.current.teamB.data.badgeId);

        teamBAvatar_.sprite = CMM.current.ui.createSprite((ClassType)ctlB.resType, ctlB.resId);

        // In Topspeed matches, team B's avatar is replaced by a TopspeedMatch sprite keyed by the
        // same badgeId.
        if (CoreGameManager.currentMatchType == MatchType.Topspeed)
        {
            teamBAvatar_.sprite = CMM.current.ui.createSprite<TopspeedMatch>(CoreGameManager.current.teamB.data.badgeId);
        }

        // team name
        teamAName_.text = CoreGameManager.current.teamA.data.name;
		teamBName_.text = CoreGameManager.current.teamB.data.name;



    teamABorder_.sprite = CMM.current.ui.createSprite<Border>(CoreGameManager.current.teamA.data.borderId);
    // Team B's border id 0 falls back to border 1; team A's id is used as it is.
    if (CoreGameManager.current.teamB.data.borderId == 0)
    {
      teamBBorder_.sprite = CMM.current.ui.createSprite<Border>(1);
    }
    else
    {
      teamBBorder_.sprite = CMM.current.ui.createSprite<Border>(CoreGameManager.current.teamB.data.borderId);
    }
    
		// Loads every VersusInfo row; the filters below keep each team's matching rows in their
		// source order.
		VersusInfo[] vsInfos = CCEntityFactory.createBySource<VersusInfo>();

		// player position on stage
		VersusInfo[] teamAUIs_ = vsInfos.Where(a => a.formationId == CoreGameManager.current.teamA.data.lineup.formationId).ToArray();
		VersusInfo[] teamBUIs_ = vsInfos.Where(a => a.formationId == CoreGameManager.current.teamB.data.lineup.formationId).ToArray();

        // The outfield jerseys are created once and shared. Team A's comes from jerseyId, team B's
        // from jersey.resId.
        Sprite jersey_1 = CMM.current.ui.createSprite<CardJersey>(CoreGameManager.current.teamA.data.jerseyId);
        Sprite jersey_2 = CMM.current.ui.createSprite<CardJersey>(CoreGameManager.current.teamB.data.jersey.resId);

		// Fixed at 11: each team needs at least 11 matching VersusInfo rows, name texts, jersey
		// images and starting cards, or indexing throws.
		for(int i = 0; i < 11; i++)
		{
			// A row's posX and posZ become the local x and y of the name's parent, laying the
			// pitch layout flat onto the UI.
			teamABallerName_[i].transform.parent.localPosition = new Vector3(teamAUIs_[i].posX, teamAUIs_[i].posZ, 0);
			teamBBallerName_[i].transform.parent.localPosition = new Vector3(teamBUIs_[i].posX, teamBUIs_[i].posZ, 0);

			teamABallerName_[i].text = CoreGameManager.current.teamA.data.lineup.cardStarting[i].name;
			teamBBallerName_[i].text = CoreGameManager.current.teamB.data.lineup.cardStarting[i].name;

			
            // Slot 0 gets the goalkeeper jersey from goalKeeperResId.
            if (i == 0)
            {
                teamAJerseyImage_[i].sprite = CMM.current.ui.createSprite<CardJersey>(CoreGameManager.current.teamA.data.jersey.goalKeeperResId);
                teamBJerseyImage_[i].sprite = CMM.current.ui.createSprite<CardJersey>(CoreGameManager.current.teamB.data.jersey.goalKeeperResId);
            }else
            {
                teamAJerseyImage_[i].sprite = jersey_1;
                teamBJerseyImage_[i].sprite = jersey_2;
            }
		}

		teamAFormationText_.text = CoreGameManager.current.teamA.data.lineup.formation.name;
		teamBFormationText_.text = CoreGameManager.current.teamB.data.lineup.formation.name;
		
	}
}
