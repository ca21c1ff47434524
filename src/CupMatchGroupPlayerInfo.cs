/*
 * Drives one bracket slot button that shows either a club entry or a guild entry. Awake finds the
 * child Button and Text and wires the click; one of the two loadData overloads then stores the
 * entry, sets isGuild and fills in the label, an optional status prefix, a highlight sprite and a
 * greyed look. On click, isGuild decides which stored entry is used. A guild slot opens a guild
 * info board straight away, while a club slot first runs a challenger query and waits for it
 * before opening a share board built from the reply.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using IFix.Core;

public class CupMatchGroupPlayerInfo : MonoBehaviour
{
	private Button InfoBtn;
	private Text name;
    /// <summary>
    /// Only the entry that matches isGuild is read by Click; the other one keeps whatever an
    /// earlier load of the other kind left in it.
    /// </summary>
    private CupMatchGroup cupinfo_;
    private CupMatchGuildGroup cupGuildinfo_;
    private bool isGuild=false;

    void Awake()
	{
        // The first Button and the first Text found on this object or its children are the ones
        // used.
        InfoBtn = GetComponentInChildren<Button>();
        name = GetComponentInChildren<Text>();
	    InfoBtn.onClick.AddListener(Click);
	}
    [IFix.Core.IDTag(0)]
    public void loadData(CupMatchGroup info = null, bool isType = false, bool addName = false, CupMatchData[] cupMatchData = null, Sprite sprite = null)
    {
        isGuild = false;
        cupinfo_ = info;
        // info must be non-null despite its default, since its name is read first. An empty name
        // shows "?" and returns before the status, sprite and greying are applied.
        if (info.name == "")
        {
            this.name.text = "?";
            return;
        }
        this.name.text = info.name;
		
		if(isType&&cupMatchData!=null)
		{
			// Each entry whose clubId and name both match overwrites the label, so with duplicates
			// the last match wins. Example: with addName true, type "晋级" and name "A", the label
			// becomes "晋级\nA".
			for (int i = 0;i<cupMatchData.Length;i++)
			{
				if (cupMatchData[i].data.clubId == info.clubId && cupMatchData[i].data.name == info.name)
				{
					if (addName)
						this.name.text = string.Format("{0}\n{1}", cupMatchData[i].type, info.name);
					else
						this.name.text = cupMatchData[i].type;
				}
			}
		}
		if(sprite!=null)
		{
            // The sprite is applied only when the name, id and area all equal the player's own
            // club.
            if (GM.current.playerClub.name == info.name && GM.current.playerClub.id == info.clubId && CMM.current.user.areaId == info.clubAreaId)
            {
                InfoBtn.image.sprite = sprite;
            }
        }
        // State 0 greys the slot. No code here restores the colours, so a slot that is loaded
        // again stays grey.
        if (info.state == 0)
            SetBtnColor();
    }
    [IFix.Core.IDTag(1)]
    public void loadData(CupMatchGuildGroup info = null, bool isType = false, bool addName = false, CupMatcGuildhData[] cupMatchData = null, Sprite sprite = null,int societyId=-99,int societyAreaId=-99)
    {
        isGuild = true;
        cupGuildinfo_ = info;
        if (info.societyName == "")
        {
            this.name.text = "?";
            return;
        }
        this.name.text = info.societyName;

        if (isType&&cupMatchData!=null)
        {
            for (int i = 0; i < cupMatchData.Length; i++)
            {
                if (cupMatchData[i].data.societyId == info.societyId && cupMatchData[i].data.societyName == info.societyName)
                {
                    if (addName)
                        this.name.text = string.Format("{0}\n{1}", cupMatchData[i].type, info.societyName);
                    else
                        this.name.text = cupMatchData[i].type;
                }
            }
        }
        if (sprite != null)
        {
            // With the default -99 for both ids, this only matches an entry whose ids are also
            // -99.
            if ( societyAreaId == info.societyAreaId && societyId == info.societyId)
            {
                InfoBtn.image.sprite = sprite;
            }
        }
        if (info.state == 0)
            SetBtnColor();
    }
    public void SetBtnColor()
    {
        InfoBtn.image.color =new Color(0.58f, 0.58f, 0.58f);
        this.name.color = new Color(0.2f,0.2f,0.2f);

    }
    void Click()
	{
        if (isGuild && cupGuildinfo_ != null)
        {
            CMM.current.playSoundEffect("Audio/hitButton");
            StartCoroutine(showGuildInfoOnClick());
            return;
        }
        if (cupinfo_ != null)
        {
            CMM.current.playSoundEffect("Audio/hitButton");
            StartCoroutine(showInfoOnClick());
        }
	}
	
	IEnumerator showInfoOnClick()
	{
		// A clubId or npc of -99 ends the coroutine with no query and no board.
		if(cupinfo_.clubId == -99||cupinfo_.npc == -99)
			yield break;
		var q = new QueryCupMatchChallengerInfo();
		q.matchId = GM.current.playerClub.matchId;
		q.otherClubID = cupinfo_.clubId;
		q.otherClubAreaID = cupinfo_.clubAreaId;
		q.npc = cupinfo_.npc;
		// homeoraway is 1 only when this slot's club id equals the player's club id.
		if(cupinfo_.clubId == GM.current.playerClub.id)
			q.homeoraway = 1;
		else q.homeoraway = 0;
		yield return StartCoroutine(q.sync());
		// On a server error no board opens. syncToMemory runs before the reply's fields are copied
		// into info.
		if(q.hasServerError) yield break;
        q.syncToMemory();
		ArenaClub info = new ArenaClub();
		info.id = cupinfo_.clubId;
        info.borderId = cupinfo_.borderId;
		info.clubName = cupinfo_.name;
		info.badgeId = cupinfo_.badgeId;
		info.commonAttribute = q.commonAttribute;
        info.clubAreaName = cupinfo_.clubAreaName;
        // The area id is forced to -99 whenever npc is positive.
        info.clubAreaId = cupinfo_.npc > 0 ? -99 : cupinfo_.clubAreaId;
		info.tmpTotalCardList = q.tmpTotalCardList;
		info.lineup = q.lineup;
		info.lineupGuest = q.lineupGuest;
		info.lineupGuestCards = q.lineupGuestCards;
		info.lineupCards = q.lineupCards;
		CMM.current.ui.show<ShareBoard>().loadDataFromGuildMatch(info,q.lineupCards, cupinfo_.clubAreaName);
	}
    IEnumerator showGuildInfoOnClick()
    {
        // A societyId of -99 opens nothing. Otherwise the board is shown first and then loaded
        // from the stored entry, with no query awaited.
        if (cupGuildinfo_.societyId == -99)
            yield break;
        var q = CMM.current.ui.show<CupMatchGuildInfoBoard>();
        MatchSociety matchSociety = null;
        matchSociety = new MatchSociety();

        matchSociety.id = cupGuildinfo_.societyId;
        matchSociety.areaId = cupGuildinfo_.societyAreaId;
        matchSociety.name = cupGuildinfo_.societyName;
        matchSociety.leaderName = cupGuildinfo_.leaderName;
        matchSociety.server = cupGuildinfo_.societyAreaName;
        matchSociety.supportClubId = cupGuildinfo_.supportClubId;

        q.LoadData(matchSociety, SocietyCupMatchType.NotRecord);



    }
}
