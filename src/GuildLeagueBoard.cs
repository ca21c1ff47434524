/*
 * Shows the guild league screen. On enable it fetches the league status from the server, switches
 * between the sign-up and battle panels, and passes the status to whichever panel ends up active.
 * It also refreshes a parent GuildInfoBoard, fills the top board with the player's society and
 * swaps the background music, which OnDisable switches back. Load is public so child panels can
 * rerun the fetch and the panel choice.
 */
using System.Collections;
using UnityEngine;

public class GuildLeagueBoard : MonoBehaviour
{
    [SerializeField]
    protected GuildLeagueTopBoard GuildLeagueTopBoard_;
    [SerializeField]
    protected GuildLeagueSignUp GuildLeagueSignUp_;
    [SerializeField]
    protected GuildLeagueBattle GuildLeagueBattle_;

    private void OnEnable()
    {
        Load();

        GuildInfoBoard gbuild = transform.CCFindInParents<GuildInfoBoard>();
        if (gbuild != null)
        {
            gbuild.RefreshAll();
        }
        GuildLeagueTopBoard_.loadData(GM.current.playerClub.society);
    }

    public void Load()
    {
        StartCoroutine(IELoad());
        CMM.current.playBackgroudMusic("Audio/topSpeedMatchBGMusic");
    }

    private void OnDisable()
    {
        CMM.current.playBackgroudMusicFestival();
    }

    /// <summary>
    /// Load starts this coroutine. Each call sends a fresh status request, so two Load calls run
    /// two requests, and both of them set the panels.
    /// </summary>
    private IEnumerator IELoad()
    {
        GetSocietyMatchStatusWrapper wrapper = new GetSocietyMatchStatusWrapper();
        yield return StartCoroutine(wrapper.sync());
        if (!wrapper.hasServerError)
        {
            wrapper.syncToMemory();
            yield return new WaitForEndOfFrame();
            if (wrapper.open == 0 || wrapper.stage == 1)
            {
                GuildLeagueSignUp_.gameObject.SetActive(true);
                GuildLeagueBattle_.gameObject.SetActive(false);
            }
            else
            {
                bool showSignUp = true;
                if (wrapper.teams != null && wrapper.teams.Length > 0)
                {
                    for (int i = 0, imax = wrapper.teams.Length; i < imax; ++i)
                    {
                        // The battle panel is chosen as soon as any team is at stage 3 or higher,
                        // except stage 6. For example, curStage values {2, 6} keep sign-up, while
                        // {2, 4} switch to battle.
                        if (wrapper.teams[i].curStage >= 3 && wrapper.teams[i].curStage != 6)
                        {
                            showSignUp = false;
                            break;
                        }
                    }
                }
                GuildLeagueSignUp_.gameObject.SetActive(showSignUp);
                GuildLeagueBattle_.gameObject.SetActive(!showSignUp);
            }

            if (GuildLeagueSignUp_.gameObject.activeSelf)
            {
                GuildLeagueSignUp_.LoadData(wrapper);
            }
            if (GuildLeagueBattle_.gameObject.activeSelf)
            {
                GuildLeagueBattle_.LoadData(GM.current.playerClub.society, wrapper);
            }
        }
        else
        {
            // On a server error the sign-up panel is shown without loading any data, and its team
            // group is hidden.
            GuildLeagueSignUp_.gameObject.SetActive(true);
            GuildLeagueBattle_.gameObject.SetActive(false);
            GuildLeagueSignUp_.HideTeamGroup();
        }
    }
}
