/*
 * Holds a coach's response-mapped data and derives bonus numbers and display text from it. The
 * identity code picks a role (1 chief, 2 assistant, 3 rent; 0 and any other value get no bonus).
 * Each addition or fetter member branches on that role and reads the matching value from `team`,
 * which lazily falls back to the current player club unless `setTeam` supplied one. Buff text and
 * per-card props pair `positions[i]` with `attrs[i]` by index and parse each position string into
 * the `PRIVORACardPostion` enum. Quality, country and club lookups go through
 * `PRIVORAEntityFactory`.
 */
using System;
using System.Linq;
using System.Text;
using IFix;
using IFix.Core;

public class PRIVORACoach : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public PRIVORACoachQuality quality;

    [PRIVORAAsyncResponse]
    public int clubId = -99;

    [PRIVORAAsyncResponse]
    public int headIcon;

    [PRIVORAAsyncResponse]
    public DateTime endTime = PRIVORAObj.default_time;

    [PRIVORAAsyncResponse]
    public string name;  // 名字

    [PRIVORAAsyncResponse]
    public int countryId = -99;  // 国家

    [PRIVORAAsyncResponse]
    public int identity; // 身份

    [PRIVORAAsyncResponse]
    public int teamId = -99;

    [PRIVORAAsyncResponse]
    public int skillId = -99;

    [PRIVORAAsyncResponse]
    public int ownerType; // 0：球员 1：教练

    [PRIVORAAsyncResponse]
    public string[] positions;

    [PRIVORAAsyncResponse]
    public PRIVORARandomAttrs[] attrs;

    [PRIVORAIgnore]
    public PRIVORACoachTipType coachTipTyp;

    [PRIVORAIgnore]
    public bool isNew = true;

    /// <summary>
    /// Stays null until `setTeam` is called or `team` is first read; `setTeam(null)` makes the next
    /// read fall back to the player club again.
    /// </summary>
    private PRIVORATeamData team_;
    public PRIVORATeamData team
    {
        get
        {
            // The fallback is cached, so a later change of `DFCGM.current` is not seen until
            // `team_` is reset.
            if (team_ == null)
            {
                team_ = DFCGM.current.PRIVORAPlayerClub;
            }

            return team_;
        }
    }

    public void setTeam(PRIVORATeamData team)
    {
        team_ = team;
    }

    /// <summary>
    /// The assistant check comes first and uses the shared `assistantAddition`, the same value
    /// `lineupAddition` returns. Chief and rent coaches read the community-specific fields. A
    /// normal coach, or any identity outside 1 to 3, returns 0.
    /// </summary>
    public int communityAddition()
    {
        int addTion = 0;
        if (IsAssistantCoach)
        {
            addTion = team.assistantAddition;
        }
        else if (IsChiefCoach)
        {
            addTion = team.communityChiefAddition;
        }
        else if (IsRentCoach)
        {
            addTion = team.communityRentAddition;
        }
        return addTion;
    }

    /// <summary>
    /// Mirrors `communityAddition`, but chief and rent coaches read the lineup fields; the
    /// assistant value is identical in both.
    /// </summary>
    public int lineupAddition()
    {
        int addTion = 0;
        if (IsAssistantCoach)
        {
            addTion = team.assistantAddition;
        }
        else if (IsChiefCoach)
        {
            addTion = team.lineupChiefAddition;
        }
        else if (IsRentCoach)
        {
            addTion = team.lineupRentAddition;
        }

        return addTion;
    }

    /// <summary>
    /// 俱乐部，获取队伍默契度
    /// </summary>
    public int communityTeamAddition
    {
        // In these fetter members, argument 1 asks the team for the team-fetter value and 2 for
        // the country-fetter value, as the summaries state.
        get
        {
            if (IsAssistantCoach)
            {
                return team.assistantFetterOpen(1);
            }
            else if (IsChiefCoach)
            {
                return team.communityChiefFetterOpen(1);
            }
            else if (IsRentCoach)
            {
                return team.communityRentFetterOpen(1);
            }

            return 0;
        }
    }

    /// <summary>
    /// 编队，获取队伍默契度
    /// </summary>
    public int lineupTeamAddition
    {
        get
        {
            if (IsAssistantCoach)
            {
                return team.assistantFetterOpen(1);
            }
            else if (IsChiefCoach)
            {
                return team.lineupChiefFetterOpen(1);
            }
            else if (IsRentCoach)
            {
                return team.lineupRentFetterOpen(1);
            }

            return 0;
        }
    }

    /// <summary>
    /// 俱乐部，获取国家默契度
    /// </summary>
    public int communityCountryAddition
    {
        get
        {
            if (IsAssistantCoach)
            {
                return team.assistantFetterOpen(2);
            }
            else if (IsChiefCoach)
            {
                return team.communityChiefFetterOpen(2);
            }
            else if (IsRentCoach)
            {
                return team.communityRentFetterOpen(2);
            }

            return 0;
        }
    }

    /// <summary>
    /// 编队， 获取国家默契度
    /// </summary>
    public int lineupCountryAddition
    {
        get
        {
            if (IsAssistantCoach)
            {
                return team.assistantFetterOpen(2);
            }
            else if (IsChiefCoach)
            {
                return team.lineupChiefFetterOpen(2);
            }
            else if (IsRentCoach)
            {
                return team.lineupRentFetterOpen(2);
            }

            return 0;
        }
    }

    /// <summary>
    /// Uses the community values for chief and rent coaches and treats any value above 0 as open.
    /// The `lineUp...` pair below differs only in reading the lineup values.
    /// </summary>
    public bool teamFetterOpen
    {
        get
        {
            if (IsAssistantCoach)
            {
                return team.assistantFetterOpen(1) > 0;
            }
            else if (IsChiefCoach)
            {
                return team.communityChiefFetterOpen(1) > 0;
            }
            else if (IsRentCoach)
            {
                return team.communityRentFetterOpen(1) > 0;
            }

            return false;
        }
    }

    public bool countryFetterOpen
    {
        get
        {
            if (IsAssistantCoach)
            {
                return team.assistantFetterOpen(2) > 0;
            }
            else if (IsChiefCoach)
            {
                return team.communityChiefFetterOpen(2) > 0;
            }
            else if (IsRentCoach)
            {
                return team.communityRentFetterOpen(2) > 0;
            }

            return false;
        }
    }

    public bool lineUpTeamFetterOpen
    {
        get
        {
            if (IsAssistantCoach)
            {
                return team.assistantFetterOpen(1) > 0;
            }
            else if (IsChiefCoach)
            {
                return team.lineupChiefFetterOpen(1) > 0;
            }
            else if (IsRentCoach)
            {
                return team.lineupRentFetterOpen(1) > 0;
            }

            return false;
        }
    }

    public bool lineUpCountryFetterOpen
    {
        get
        {
            if (IsAssistantCoach)
            {
                return team.assistantFetterOpen(2) > 0;
            }
            else if (IsChiefCoach)
            {
                return team.lineupChiefFetterOpen(2) > 0;
            }
            else if (IsRentCoach)
            {
                return team.lineupRentFetterOpen(2) > 0;
            }

            return false;
        }
    }

    /// <summary>
    /// 包含首次开启
    /// 俱乐部
    /// </summary>
    public int communityTeamFetterOpenTimes
    {
        // A recorded count of 0 is reported as 1, so the first opening is counted. For example, 0
        // gives 1 and 3 gives 3. Every coach that is not a chief always gets 1.
        get
        {
            if (IsChiefCoach)
            {
                // 返回首次开启次数
                return team.communityChiefFetterOpenTimes(1) == 0 ? 1 : team.communityChiefFetterOpenTimes(1);
            }

            return 1;
        }
    }

    /// <summary>
    /// 包含首次开启
    /// 编队
    /// </summary>
    public int lineupTeamFetterOpenTimes
    {
        get
        {
            if (IsChiefCoach)
            {
                return team.lineupChiefFetterOpenTimes(1) == 0 ? 1 : team.lineupChiefFetterOpenTimes(1);
            }

            return 1;
        }
    }

    /// <summary>
    /// 包含首次开启
    /// 俱乐部
    /// </summary>
    public int communityCountryFetterOpenTimes
    {
        get
        {
            if (IsChiefCoach)
            {
                return team.communityChiefFetterOpenTimes(2) == 0 ? 1 : team.communityChiefFetterOpenTimes(2);
            }

            return 1;
        }
    }

    /// <summary>
    /// 包含首次开启
    /// 编队
    /// </summary>
    public int lineupCountryFetterOpenTimes
    {
        get
        {
            if (IsChiefCoach)
            {
                return team.lineupChiefFetterOpenTimes(2) == 0 ? 1 : team.lineupChiefFetterOpenTimes(2);
            }

            return 1;
        }
    }

    /// <summary>
    /// Walks `AttributeNames` in order and returns text for the first attribute whose value,
    /// truncated to int, is above 0. A value of 0.8 truncates to 0 and is skipped. A null `buff` or
    /// no positive attribute yields "". Example: value 10 with addition 20 gives 10 * 1.2, shown as
    /// "Name+12". Addition 5 on 15 gives 15.75, so decimals can appear.
    /// </summary>
    public string GetBuffAttributeText(PRIVORARandomAttrs buff, bool isLineUp = false, bool isNormalShow = false)
    {
        for (int i = 0; i < PRIVORACardBase.AttributeNames.Length; i++)
        {
            if (buff != null)
            {
                int value = (int) buff.getValue<float>(PRIVORACardBase.AttributeNames[i]);

                if (value > 0)
                {
                    int addition;
                    // The normal-display path forces the addition to 0, so the raw value is shown.
                    if (isNormalShow)  // 球员详情，教练tab面板显示
                    {
                        addition = 0;
                    }
                    else
                    {
                        addition = isLineUp ? lineupAddition() : communityAddition();
                    }

                    return
                        $"{DFCI.TechnicalTermlocalize(PRIVORACardBase.AttributeFriendlyNames[i])}+{value * (1 + addition / 100f)}";
                }
            }
        }

        return "";
    }

    /// <summary>
    /// Chief and rent coaches apply to every position, so they get a localized red "all" label.
    /// Other coaches show the position's name, taken from the player club rather than `team`.
    /// </summary>
    public string GetPosText(PRIVORACardPostion cardPosition)
    {
        if (!IsChiefCoach && !IsRentCoach)
        {
            return DFCGM.current.PRIVORAPlayerClub.getCardPosChName(cardPosition);
        }
        else
        {
            return DFCI.MatchCodelocalize("<color=red>全体</color>");
        }
    }

    /// <summary>
    /// Expects a non-negative index and `attrs` at least as long as `positions`. Indexes at or past
    /// `positions.Length` return "". The result is "position：attribute（+N%）", where N is the same
    /// addition used inside the attribute text.
    /// </summary>
    public string GetBuffText(int index, bool isLineUp = false)
    {
        if (index >= positions.Length)
        {
            return "";
        }

        // Position strings must match PRIVORACardPostion member names exactly, or Enum.Parse throws.
        PRIVORACardPostion cardPostion = (PRIVORACardPostion) Enum.Parse(typeof(PRIVORACardPostion), positions[index]);
        PRIVORARandomAttrs buff = attrs[index];
        int addition = isLineUp ? lineupAddition() : communityAddition();
        return $"{GetPosText(cardPostion)}：{GetBuffAttributeText(buff, isLineUp)}（+{addition}%）";
    }

    /// <summary>
    /// Same layout as `GetBuffText`, but with no addition and always the club's position name, even
    /// for chief or rent coaches.
    /// </summary>
    public string GetNormalBuffText(int index)
    {
        if (index >= positions.Length)
        {
            return "";
        }

        PRIVORACardPostion cardPostion = (PRIVORACardPostion) Enum.Parse(typeof(PRIVORACardPostion), positions[index]);
        PRIVORARandomAttrs buff = attrs[index];
        return $"{DFCGM.current.PRIVORAPlayerClub.getCardPosChName(cardPostion)}：{GetBuffAttributeText(buff, false, true)}";
    }

    /// <summary>
    /// 球员详情，教练显示信息
    /// </summary>
    /// <returns></returns>
    public string getFriendlyAttributeText()
    {
        // Loops over `attrs` while `GetNormalBuffText` bounds by `positions`, so any extra `attrs`
        // entries become empty lines. Null `attrs` gives an empty string.
        StringBuilder builder = new StringBuilder();
        if (this.attrs != null)
        {
            for (int i = 0, max = this.attrs.Length; i < max; i++)
            {
                builder.AppendLine(this.GetNormalBuffText(i));
            }
        }

        return builder.ToString();
    }

    public bool IsNormalCoach
    {
        get { return identity == 0; }
    }

    public bool IsChiefCoach  // 常驻
    {
        get { return identity == 1; }
    }

    public bool IsAssistantCoach
    {
        get { return identity == 2; }
    }

    public bool IsRentCoach
    {
        get { return identity == 3; }
    }

    /// <summary>
    /// Sums the property over every attribute set regardless of position. Null or empty `attrs`
    /// gives 0.
    /// </summary>
    public float GetProp(string propName)
    {
        float props = 0;
        if (attrs != null && attrs.Length > 0)
        {
            for (int i = 0, max = attrs.Length; i < max; i++)
            {
                props += attrs[i].getValue<float>(propName);
            }
        }

        return props;
    }

    /// <summary>
    /// Only attribute sets whose position matches one of the card's three positions count. For
    /// example, `positions` {"ST","CB"} with a striker card adds only `attrs[0]`. A position listed
    /// twice is added twice.
    /// </summary>
    public float GetProp(PRIVORACardBase card, string propName)
    {
        float props = 0;
        if (positions != null && positions.Length > 0)
        {
            for (int i = 0, max = positions.Length; i < max; i++)
            {
                PRIVORACardPostion pos = (PRIVORACardPostion) Enum.Parse(typeof(PRIVORACardPostion), positions[i]);
                if (card.footballerPosition1 == pos || card.footballerPosition2 == pos ||
                    card.footballerPosition3 == pos)
                {
                    props += attrs[i].getValue<float>(propName);
                }
            }
        }

        return props;
    }

    /// <summary>
    /// Cached config row for this coach's quality, filled on the first read of `Addition`.
    /// </summary>
    private PRIVORACoachFettersAddition coachFettersAddition;

    public int Addition
    {
        get
        {
            // Looked up once by quality id. Changing `quality` afterwards does not refresh the
            // cached row.
            if (coachFettersAddition == null)
            {
                coachFettersAddition = PRIVORAEntityFactory.createBySource<PRIVORACoachFettersAddition>().FirstOrDefault(a => a.qualityId == (int) quality);
            }

            return coachFettersAddition.addition;
        }
    }

    public string Country
    {
        get
        {
            // Ids of 0 or below, including the -99 default, show the localized "none" text.
            if (countryId > 0)
            {
                return PRIVORAEntityFactory.create<PRIVORACoachCountry>(countryId).country;
            }

            return DFCI.MatchCodelocalize("无");
        }
    }

    public string Club
    {
        get
        {
            // Same rule as `Country`, but here the fallback text is returned without localization.
            if (teamId > 0)
            {
                return PRIVORAEntityFactory.create<PRIVORACoachClub>(teamId).footballerClub;
            }

            return "无";
        }
    }
}
