/*
 * Shows a guild's member list for a match. LoadData records whether this is the player's own side
 * and starts a coroutine that sets the guild name and fetches the club list from the server for
 * the player's shown team. The coroutine then sorts the list and adds one member row per club, one
 * per frame. The isMe flag is sent to the server as 1 or 0 and is also passed to each row.
 */
using System.Collections;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;

public class PRIVORAMatchGuildInfoBoard : PRIVORAMaskBehaviour
{
    [SerializeField]
    protected Text guildName_;

    [SerializeField]
	protected Button closeButton_;

    [SerializeField]
    protected RectTransform contentTrans_;
    private bool isMe_;
    void Awake()
    {
        closeButton_.onClick.AddListener(OnCloseClick);
    }

    public void LoadData(PRIVORAMatchSociety matchSociety, bool isMe)
    {
        isMe_ = isMe;
        StartCoroutine(IELoadData(matchSociety));
    }

    IEnumerator IELoadData(PRIVORAMatchSociety matchSociety)
    {
        loadTopData(matchSociety);
        PRIVORAGetEnemySocietyClubListWrapper wrapper = new PRIVORAGetEnemySocietyClubListWrapper();
        // The team id comes from the player's club, not from the society passed in.
        wrapper.teamId = DFCGM.current.PRIVORAPlayerClub.showTeamId;
        wrapper.isMe = isMe_ ? 1 : 0;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();

        // Sorted by privilege id ascending, then VIP level descending, then level descending. Two
        // clubs with equal privilege show the higher VIP level first, and level decides only if
        // both are equal.
        var oppositeSocietyClubs = wrapper.oppositeSocietyClubs.OrderBy(a => (int)a.societyPrivilegeId).ThenByDescending(a => a.vipLevel).ThenByDescending(a => a.level).ToArray();

        contentTrans_.CCRemoveAllChildren();
        for (int i = 0, imax = oppositeSocietyClubs.Length; i < imax; i++)
        {
            var matchSocietyClub = oppositeSocietyClubs[i];
            CMM.current.ui.show<PRIVORAMatchGuildMemberItem>("Prefabs/UI/Guild/", contentTrans_).loadData(matchSocietyClub, matchSociety, isMe_);
            yield return null;
        }
    }

    void loadTopData(PRIVORAMatchSociety Info)
    {
        // A null society leaves the previous name in place, yet it is still passed on to every
        // row.
        if (null != Info)
        {
            guildName_.text = Info.name;
        }
    }

    void OnCloseClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        this.transform.PRIVORAClose(true);
    }
}
