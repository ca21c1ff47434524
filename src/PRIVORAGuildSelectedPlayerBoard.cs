/*
 * Lists the clubs of the player's society that were chosen to play, either for a league team set
 * by SetTeamId or, with LoadData(true), for the current cup match. Both paths fetch the selected
 * club ids from the server. They then walk the society's locally held clubs, sorted by level from
 * highest, and add one item row for each club whose id is in the returned set. Call SetTeamId
 * before the league path, or teamId_ stays 0.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using UnityEngine.UI;

public class PRIVORAGuildSelectedPlayerBoard : PRIVORAMaskBehaviour
{
    [SerializeField]
    protected Text Title_;
    [SerializeField]
    protected Button CloseButton_;

    [SerializeField]
    protected RectTransform contentTrans_;

    private int teamId_;
    private void Awake()
    {
        CloseButton_.onClick.AddListener(OnCloseClick);
    }

    public void SetTeamId(int teamId = 0)
    {
        teamId_ = teamId;
    }

    public void LoadData(bool isCup = false)
    {
        // The cup path leaves the title text as it is.
        if (isCup)
        {
            StartCoroutine(IECupLoadData());
            return;
        }
        // The title puts the team's capitalized number into a localized format string.
        Title_.text = string.Format(DFCI.MatchCodelocalize("{0}队参赛队员"), DFCGM.current.PRIVORAPlayerClub.getCapitalizationNum(teamId_));
        StartCoroutine(IELoadData());
    }

    IEnumerator IELoadData()
    {
        PRIVORAGetSelectedClubIdsWrapper wrapper = new PRIVORAGetSelectedClubIdsWrapper();
        wrapper.teamId = teamId_;
        wrapper.societyId = DFCGM.current.PRIVORAPlayerClub.societyId;
        yield return StartCoroutine(wrapper.sync());
        if(wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();

        // A null id list ends the coroutine before the old rows are cleared, so they stay visible.
        if(wrapper.clubIds == null)
        {
            yield break;
        }

        // Row order comes from the local society club list, not from the server's id order. A
        // selected id with no matching local club produces no row.
        PRIVORASocietyClub[] clubs = DFCGM.current.PRIVORAPlayerClub.society.clubs.OrderByDescending(a => a.level).ToArray();

        contentTrans_.CCRemoveAllChildren();
        for (int i = 0; i < clubs.Length; i++)
        {
            PRIVORASocietyClub club = clubs[i];

            if (wrapper.clubIds.Contains(club.id))
            {
                CMM.current.ui.show<PRIVORAGuildSelectedPlayerItem>("Prefabs/UI/Guild/", contentTrans_).loadData(club);
                // Yielding after each created row spreads item creation over frames.
                yield return null;
            }
        }
    }

    IEnumerator IECupLoadData()
    {
        getSocietyCupMatchMySelectedClubIds wrapper = new getSocietyCupMatchMySelectedClubIds();
        wrapper.societyId = DFCGM.current.PRIVORAPlayerClub.societyId;
        wrapper.matchId = DFCGM.current.PRIVORAPlayerClub.matchId;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();

        if (wrapper.ClubIds == null)
        {
            yield break;
        }

        PRIVORASocietyClub[] clubs = DFCGM.current.PRIVORAPlayerClub.society.clubs.OrderByDescending(a => a.level).ToArray();

        contentTrans_.CCRemoveAllChildren();
        for (int i = 0; i < clubs.Length; i++)
        {
            PRIVORASocietyClub club = clubs[i];

            if (wrapper.ClubIds.Contains(club.id))
            {
                // Unlike the league path, this show call passes no prefab folder path.
                CMM.current.ui.show<PRIVORAGuildSelectedPlayerItem>(contentTrans_).loadData(club);
                yield return null;
            }
        }
    }

    void OnCloseClick()
    {
        this.transform.CCClose(true);
    }
}
