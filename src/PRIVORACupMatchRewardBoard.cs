/*
 * Shows a cup's reward tiers and round schedule from one getTimeRewardWrapper request. Reload
 * clears the old rows, spawns one PRIVORACupMatchRewardItem per eligible tier, then writes one
 * line per round from startRound onward. Each line is prefixed by getTitle, which lets isfinals
 * name the last two rounds before numbering the rest.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.UI;


public class PRIVORACupMatchRewardBoard : PRIVORAMaskBehaviour
{
    [SerializeField]
    protected RectTransform rewardContent;
    [SerializeField]
    protected Text timeContent;

    public void LoadData(int matchId)
    {
        StartCoroutine(Reload(matchId));
    }

    private IEnumerator Reload(int matchId)
    {
        // Clearing first keeps rows and text from an earlier call from mixing with this load.
        UIDFCExtend.PRIVORARemoveAllChildren(rewardContent);
        timeContent.text = null;

        getTimeRewardWrapper wrapper = new getTimeRewardWrapper();
        wrapper.matchId = matchId;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            yield break;
        }

        if (wrapper.winAwards != null)
        {
            for (int i = 0, max = wrapper.winAwards.Length; i < max; i++)
            {
                // Keeps indices 0 through max - startRound: with 8 tiers and startRound 3, indices
                // 0 to 5 give six items.
                if (i <= max - wrapper.startRound)
                {
                    CMM.current.ui.show<PRIVORACupMatchRewardItem>("Prefabs/UI/CupMatch/", rewardContent).loadData(i, wrapper.winAwards[i], wrapper.matchType);
                }
            }
        }
       

        string timestr = null;
        if (wrapper.allRoundTime != null)
        {
            for (int i = 0, max = wrapper.allRoundTime.Length; i < max; i++)
            {
                // Rounds before startRound are skipped; with startRound 3, lines start at index 2.
                // Appending to a null string treats it as empty, so the first line needs no setup.
                if (wrapper.startRound <= i + 1)
                {
                    timestr += getTitle(i, max, wrapper.startRound) + wrapper.allRoundTime[i].dateTime.ToString(DFCI.MatchCodelocalize("yyyy年MM月dd日 HH:mm:ss")) + "\n";
                }
                
            }
        }
        timeContent.text = timestr;
    }


    string getTitle(int round,int allRound, int startRound)
    {
        string text = isfinals(round, allRound);
        if (text == null)
        {
            // Offset from the first played round: with startRound 3, index 2 gives 0 and the
            // first-round label. Offsets above 5 match no case, and the title stays null, so only
            // the date is written.
            round = (round + 1) - startRound;
            switch (round)
            {
                case 0:
                    text = "第一轮: ";
                    break;
                case 1:
                    text = "第二轮: ";
                    break;
                case 2:
                    text = "第三轮: ";
                    break;
                case 3:
                    text = "第四轮: ";
                    break;
                case 4:
                    text = "第五轮: ";
                    break;
                case 5:
                    text = "第六轮: ";
                    break;
            }
        }
        return text;
    }

    string isfinals(int round, int allRound)
    {
        // round is a zero-based index and allRound the count, so with 8 rounds, index 7 is the
        // final and index 6 the semifinal.
        if (round == allRound - 1)
        {
            return "决  赛: ";
        }
        if (round == allRound - 2)
        {
            return "半决赛: ";
        }
        return null;
    }

}
