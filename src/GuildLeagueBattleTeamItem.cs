/*
 * One team button for GuildLeagueBattle: LoadData picks the team's sprites by teamId and grays out
 * teams not yet entered, a click on an entered team asks the parent board to show it, and
 * RefreshSelectState shows the highlight only when the team matches the shown id.
 */
using UnityEngine.UI;
using UnityEngine;
using SimpleJson;

public class GuildLeagueBattleTeamItem : MonoBehaviour
{
    [SerializeField]
    protected Button BtnTeam_;
    [SerializeField]
    protected Image ImageTeam_;
    [SerializeField]
    protected Sprite[] ButtonBg_;
    [SerializeField]
    protected Image ImageSelect_;
    [SerializeField]
    protected Sprite[] SelectButtonBg_;
    [SerializeField]
    protected Text BtnTeamText_;

    private GuildLeagueBattle guildLeagueBattle_;
    private SocietyMatchTeam team_;


    // Use this for initialization
    void Start()
    {
        BtnTeam_.onClick.AddListener(TeamClick);
    }

    void TeamClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // Stage 3 or above, except 6, counts as entered; others only get a 1.5 second message.
        if (team_.curStage > 2 && team_.curStage != 6)
        {
            guildLeagueBattle_.RefreshData(team_.teamId);
        }
        else
        {
            CMM.current.ui.showSingletonMessage("该队伍未报名！", 1.5f);
        }
    }

    public void LoadData(SocietyMatchTeam team, GuildLeagueBattle guildLeagueBattle)
    {
        guildLeagueBattle_ = guildLeagueBattle;
        team_ = team;
        // teamId indexes both sprite arrays directly, so team 2 uses element 2 and ids must fit
        // each array.
        ImageTeam_.sprite = ButtonBg_[team_.teamId];
        ImageSelect_.sprite = SelectButtonBg_[team_.teamId];
        // Each grayed item gets its own new material built from the gray shader.
        if (team_.curStage < 3 || team_.curStage == 6)
        {
            Material gray = new Material(Shader.Find("Sprites/Gray"));
            ImageTeam_.material = gray;
        }
    }

    public void RefreshSelectState(int showTeamId)
    {
        ImageSelect_.gameObject.SetActive(team_.teamId == showTeamId);
    }
}
