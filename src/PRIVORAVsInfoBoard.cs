/*
 * Fills the pre-match versus board once, in Start, from the two teams held by the core game
 * manager. For each side it sets the club badge, the name and the border frame. It then places the
 * eleven starters on a pitch diagram, with positions taken from the versus-info rows whose
 * formationId matches that team's lineup. It also writes each starter's name, gives the first slot
 * the goalkeeper jersey and the rest the outfield jersey, and shows the formation name. The
 * serialized arrays and the filtered info lists must each hold at least eleven entries, or the
 * loop throws. Nothing is refreshed after Start, so later lineup changes are not shown.
 */
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using UniLinq;
using DG.Tweening;

/// <summary>
/// 讯间公告板
/// </summary>
public class PRIVORAVsInfoBoard : MonoBehaviour
{
    [SerializeField] private Text[] teamABallerName_;
    [SerializeField] private Text[] teamBBallerName_;
    [SerializeField] private Image teamAAvatar_;
    [SerializeField] private Image teamBAvatar_;
    [SerializeField] private Image teamABorder_;
    [SerializeField] private Image teamBBorder_;
    [SerializeField] private Text teamAName_;
    [SerializeField] private Text teamBName_;
    [SerializeField] private Text teamALineup_;
    [SerializeField] private Text teamBLineup_;
    [SerializeField] private Image[] teamAJerseyImage_;
    [SerializeField] private Image[] teamBJerseyImage_;
    [SerializeField] private Text teamAFormationText_;
    [SerializeField] private Text teamBFormationText_;
    void Start(){
        // The badge id is turned into a logo entity, and its resource type and id choose the
        // sprite.
        PRIVORAClubTeamLogo teamalogo = PRIVORAEntityFactory.create<PRIVORAClubTeamLogo>(PRIVORACoreGameManager.current.teamA.data.badgeId);
        teamAAvatar_.sprite = CMM.current.ui.createSprite((PRIVORAClassType)teamalogo.resType, teamalogo.resId);
        PRIVORAClubTeamLogo teamblogo= PRIVORAEntityFactory.create<PRIVORAClubTeamLogo>(PRIVORACoreGameManager.current.teamB.data.badgeId);
        teamBAvatar_.sprite = CMM.current.ui.createSprite((PRIVORAClassType)teamblogo.resType, teamblogo.resId);
        teamAName_.text = PRIVORACoreGameManager.current.teamA.data.name;
        teamBName_.text = PRIVORACoreGameManager.current.teamB.data.name;
        teamABorder_.sprite = CMM.current.ui.createSprite<PRIVORABorder>(PRIVORACoreGameManager.current.teamA.data.borderId);
        // A border id of 0 for team B falls back to border 1; team A's id is used as it is.
        if (PRIVORACoreGameManager.current.teamB.data.borderId == 0)
        {
            teamBBorder_.sprite = CMM.current.ui.createSprite<PRIVORABorder>(1);
        }
        else {
            teamBBorder_.sprite = CMM.current.ui.createSprite<PRIVORABorder>(PRIVORACoreGameManager.current.teamB.data.borderId);
        }
        PRIVORAVersusInfo[] allInfos = PRIVORAEntityFactory.createBySource<PRIVORAVersusInfo>();
        // The order of the matching rows sets which pitch slot each starter takes, so slot i pairs
        // row i with cardStarting[i].
        PRIVORAVersusInfo[] teamAInfoLists = allInfos.Where(a=>a.formationId== PRIVORACoreGameManager.current.teamA.data.lineup.formationId).ToArray();
        PRIVORAVersusInfo[] teamBInfoLists = allInfos.Where(a=>a.formationId== PRIVORACoreGameManager.current.teamB.data.lineup.formationId).ToArray();
        // Built once outside the loop, so all ten outfield slots share one sprite per team.
        Sprite teamAJerseyImage= CMM.current.ui.createSprite<PRIVORACardJersey>(PRIVORACoreGameManager.current.teamA.data.jerseyId);
        Sprite teamBJerseyImage = CMM.current.ui.createSprite<PRIVORACardJersey>(PRIVORACoreGameManager.current.teamB.data.jersey.resId);
      
        for (int i=0;i< 11; i++) {
            // posZ goes into the UI y axis, so the pitch depth shows as vertical position on the
            // board. The name's parent is moved so that the name and the jersey move together.
            teamABallerName_[i].transform.parent.localPosition = new Vector3(teamAInfoLists[i].posX, teamAInfoLists[i].posZ, 0f);
            teamBBallerName_[i].transform.parent.localPosition = new Vector3(teamBInfoLists[i].posX, teamBInfoLists[i].posZ, 0f);
            teamABallerName_[i].text = PRIVORACoreGameManager.current.teamA.data.lineup.cardStarting[i].name;
            teamBBallerName_[i].text = PRIVORACoreGameManager.current.teamB.data.lineup.cardStarting[i].name;
            //主场客场球员球衣
            if (i==0)
            {
                teamAJerseyImage_[i].sprite = CMM.current.ui.createSprite<PRIVORACardJersey>(PRIVORACoreGameManager.current.teamA.data.jersey.goalKeeperResId);
                teamBJerseyImage_[i].sprite = CMM.current.ui.createSprite<PRIVORACardJersey>(PRIVORACoreGameManager.current.teamB.data.jersey.goalKeeperResId);
            }
            else
            {
                teamAJerseyImage_[i].sprite = teamAJerseyImage;
                teamBJerseyImage_[i].sprite = teamBJerseyImage;
            }
        }
        //当前赛程阵型名
        teamAFormationText_.text = PRIVORACoreGameManager.current.teamA.data.lineup.formation.name;
        teamBFormationText_.text = PRIVORACoreGameManager.current.teamB.data.lineup.formation.name;
    }
}
