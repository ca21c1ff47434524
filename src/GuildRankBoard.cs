/*
 * Builds the guild ranking list for the player's society. On Start it first makes sure the reward
 * data for activity 11 is loaded, fetching it only when playerClub has none. It then shows the
 * time range from playerClub and requests rank type 20 for the society. The player's own row is
 * placed first, followed by the other entries, with one row created per frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GuildRankBoard : MonoBehaviour
{
	[SerializeField] protected RectTransform content_;
	[SerializeField] protected Button ruleBtn_;
    [SerializeField] protected Text timeText_;

    // Use this for initialization
    void Start()
    {
       ruleBtn_.onClick.AddListener(ruleClick);
        onload();

    }
    public void onload()
    {
        StartCoroutine(received());
    }
    IEnumerator received()
    {
        // The reward request runs only on the first visit. Later loads skip it and read the time
        // fields from playerClub either way.
        if (GM.current.playerClub.guildRankRewardData == null)
        {
            RankRewardWrapper reqss = new RankRewardWrapper();
            reqss.type = 3;
            reqss.activityId = 11;
            yield return StartCoroutine(reqss.sync());
            if (reqss.hasServerError)
            {
                yield break;
            }

            reqss.syncToMemory();
        }

        if (GM.current.playerClub.levelRankRewordendTimeType == 1)
        {
            timeText_.gameObject.SetActive(false);
        }
        else
        {
            timeText_.text = string.Format("{0}至{1}", GM.current.playerClub.levelRankRewordStartTime, GM.current.playerClub.levelRankRewordEndTime);
        }

        GetDifferentRankByTypeWrapper req = new GetDifferentRankByTypeWrapper();
        req.rankType = 20;
        req.societyId = GM.current.playerClub.societyId;
        yield return StartCoroutine(req.sync());
        if (req.hasServerError)
        {
            yield break;
        }
        req.syncToMemory();
        RankData[] r = req.getRankDatasByRank();
        RankData self = req.selfRankData;
        content_.CCRemoveAllChildren();

        // When the server returns no rank list, the content stays empty after the clear above.
        if (r != null)
        {
        // A self entry with rankType -99 is treated as absent, so no own row is added and no entry
        // is marked as self.
        if (self != null && self.rankType != -99)
        {
            CMM.current.ui.show<GuildRankItem>(content_).loadData(self, true);
            // Waiting a frame after each row spreads the creation of the rows over several frames.
            yield return new WaitForEndOfFrame();
        }

        int count = r.Length;
        for (int i = 0; i < count; i++)
        {
            // Entries whose clubName is exactly "NickName" are left out of the list.
            if (r[i].clubName == "NickName")
            {
                continue;
            }
            // The self match is made by rank value, not by club. For example, if self.rank is 5,
            // the entry ranked 5 gets highlighted.
            bool isSelf = self != null && self.rankType != -99 && r[i].rank == self.rank;
            CMM.current.ui.show<GuildRankItem>(content_).loadData(r[i], isSelf);

            yield return new WaitForEndOfFrame();
        }
        }else { yield break; }
    }
    void ruleClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		CMM.current.ui.show<RuleBoard>().onload(15);
	}
}
