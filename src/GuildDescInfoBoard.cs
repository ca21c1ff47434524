/*
 * Fetches the player's guild each time the object is enabled. Load sends a GetClubSociety request,
 * stores the result on success and asks the GuildInfoBoard above it to RefreshAll. refresh sorts
 * the stored society's clubs, and reload rebuilds contentTrans_ with one GuildMemberViewItem per
 * club, one per frame.
 */
using System.Collections;
using UnityEngine;
using UniLinq;

public class GuildDescInfoBoard : MonoBehaviour
{
    [SerializeField]
    protected RectTransform contentTrans_;
    public GuildMemberItem curItem;

    private GuildInfoBoard guildInfoBoard_;

    IEnumerator Load()
    {
        GetClubSociety societyWrap = new GetClubSociety();
        yield return StartCoroutine(societyWrap.sync());
        if (societyWrap.hasServerError)
            yield break;

        societyWrap.syncToMemory();
        // The parent board is looked up after the sync, and only when the request succeeds.
        guildInfoBoard_ = UIExtend.CCFindInParents<GuildInfoBoard>(transform);
        guildInfoBoard_.RefreshAll();
    }

    void OnEnable()
    {
        StartCoroutine(Load());
    }

    //刷新UI数据
    public void refresh()
    {
        if (GM.current.playerClub.society.clubs == null)
        {
            return;
        }
        // Sort order: privilege id ascending, then clubs with a world rank first, lower worldRank,
        // then higher league level, society total, highest and level; two clubs with the same
        // privilege split on whether they have a rank.
        SocietyClub[] clubs = GM.current.playerClub.GetSocietyClub(GM.current.playerClub.society.clubs).OrderBy(a => (int)a.societyPrivilegeId).ThenByDescending(a => a.haveWorldRank).ThenBy(a => a.worldRank).ThenByDescending(a => a.leagueLevel).ThenByDescending(a => a.allSocietySum).ThenByDescending(a => a.highest).ThenByDescending(a => a.level).ToArray();
        StartCoroutine(reload(clubs));
    }

    protected IEnumerator reload(SocietyClub[] societyClub)
    {
        if (null == societyClub)
        {
            yield break;
        }
        // Old items are cleared before new ones are added, so the list shows only the latest club
        // array.
        UIExtend.CCRemoveAllChildren(contentTrans_);
        for (int i = 0, iMax = societyClub.Length; i < iMax; i++)
        {
            SocietyClub clubInfo = societyClub[i];
            var item = CMM.current.ui.show<GuildMemberViewItem>(contentTrans_);
            item.loadData(clubInfo);
            // Yielding null creates one item per frame instead of all of them in one frame.
            yield return null;
        }
    }
}
