/*
 * Fills a club badge frame. It picks the badge sprite from a logo entity or, for some match types,
 * from a sprite set specific to that type. It toggles optional decorations and border particles,
 * can attach a world-rank marker, and rescales the frame and the icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class BorderAvter : UnityEngine.MonoBehaviour
{
    [UnityEngine.SerializeField]
    private UnityEngine.UI.Image clubImg_;
    [UnityEngine.SerializeField]
    private UnityEngine.UI.Image liuDonImg_;
    [UnityEngine.SerializeField]
    private UnityEngine.GameObject particle_;
    [UnityEngine.SerializeField]
    private UnityEngine.GameObject badgeParticle_;

    public void load(int badge, MatchType currentMatchType = MatchType.None, bool isTrue = true, bool isLiuDong = false, bool isParticle = true)
    {
        ClubTeamLogo logo = CCEntityFactory.create<ClubTeamLogo>(badge);
        // The match-type checks below overwrite this sprite. For Topspeed, Carrer, GoldenAwards
        // and GuildWorldBoss, the badge value becomes an id in that type's sprite set.
        clubImg_.sprite = CMM.current.ui.createSprite((ClassType)logo.resType, logo.resId);
        if (currentMatchType == MatchType.Topspeed)
        {
            clubImg_.sprite = CMM.current.ui.createSprite<TopspeedMatch>(badge);
        }
        if (currentMatchType == MatchType.Carrer)
        {
            clubImg_.sprite = CMM.current.ui.createSprite<ClubAvatar>(badge);
        }
        if (currentMatchType == MatchType.GoldenAwards || currentMatchType == MatchType.GuildWorldBoss)
        {
            clubImg_.sprite = CMM.current.ui.createSprite<CardCountry>(badge);
        }
        if (liuDonImg_ != null)
        {
            liuDonImg_.gameObject.SetActive(isLiuDong);
        }
        // badgeParticle_ has no null check here, so it needs an assigned reference. It shows only
        // for badge 83.
        badgeParticle_.gameObject.SetActive(badge == 83);
        if (particle_ != null)
        {
            particle_.SetActive(isParticle);
        }
        if (isParticle)
        {
            // Only child particle components flagged as border are switched on; the others keep
            // their state.
            SetParticlesSystems[] particles = transform.GetComponentsInChildren<SetParticlesSystems>();
            for (int i = 0, imax = particles.Length; i < imax; ++i)
            {
                if (particles[i].isBorder)
                {
                    particles[i].SetParticle(true);
                }
            }
        }
    }

    public void loadWorldRank(int clubId = -99, int areaId = -99)
    {
        // -99 means use the current player's club or area. A club id of -1 or 0 adds nothing. Each
        // call with a positive rank instantiates a new marker.
        if (clubId == -1 || clubId == 0)
        {
            return;
        }
        int rankClubId = clubId == -99 ? GM.current.playerClub.id : clubId;
        int rankAreaId = areaId == -99 ? CMM.current.user.areaId : areaId;
        int rankNum = GM.current.playerClub.GetWorldRankNum(rankClubId, rankAreaId);
        if (rankNum > 0)
        {
            GameObject rankInfo = Instantiate(ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/WorldRankInfo"));
            rankInfo.transform.SetParent(transform, false);
            rankInfo.GetComponent<WorldRankInfo>().load(rankNum);
        }
    }

    public void changImg(float bgsize, float iconsize)
    {
        // The icon's visible scale is the product of both values. For example, 0.5 and 0.8 give
        // 0.4.
        transform.localScale = new Vector3(bgsize, bgsize, 1f);
        clubImg_.transform.localScale = new Vector3(iconsize, iconsize, 1f);
    }
}
