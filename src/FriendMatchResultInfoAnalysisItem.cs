/*
 * Fills one row of a match-statistics comparison, showing our value and the opponent's as text and
 * as two progress bars. isHomeGame picks the home or away fields of the ChallengeMatchLogInfo, and
 * the title string picks the statistic. Both branches handle the same six titles. Count statistics
 * give each bar the two sides' sum as its total, while the pass success rate is a ratio given
 * against 1. A title that matches none of the six sets only the title text and leaves the values
 * and bars as they were.
 */
using UnityEngine;
using UnityEngine.UI;

/*
* 比赛数据分析单个属性item
*/
public class FriendMatchResultInfoAnalysisItem : MonoBehaviour
{
    [SerializeField] protected Text titleText_;
    [SerializeField] protected Text ourText_;
    [SerializeField] protected Text opponentText_;
    [SerializeField] protected CCLoadingBar ourProgress_;
    [SerializeField] protected CCLoadingBar opponentProgress_;

    /// <summary>
    /// title must equal one of the exact strings compared below. When isHomeGame is left at its
    /// default, the away fields are used.
    /// </summary>
    public void loadData(string title, ChallengeMatchLogInfo challengeMatchLogInfo, bool isHomeGame = false)
    {
        titleText_.text = title;
        // Sum of both sides' counts for the chosen statistic, passed to each bar as its total.
        int combinedCount = 0;
        
        if (isHomeGame)  //主场数据
        {
            float percent;
            // Shots: with 6 for us and 4 for the opponent, combinedCount is 10, so each bar
            // receives its own count together with the total 10.
            if (title == "射门")
            {
                ourText_.text = challengeMatchLogInfo.homeOurShoot.ToString();
                opponentText_.text = challengeMatchLogInfo.homeOpponentShoot.ToString();
                combinedCount = challengeMatchLogInfo.homeOurShoot + challengeMatchLogInfo.homeOpponentShoot;
                ourProgress_.setValueWithoutText(challengeMatchLogInfo.homeOurShoot, combinedCount);
                opponentProgress_.setValueWithoutText(challengeMatchLogInfo.homeOpponentShoot, combinedCount);
                combinedCount = 0;
            }
            else if (title == "射正")
            {
                // Shots on target use the same value-and-total pattern with the ShootTarget
                // fields. For example, 3 and 1 give each bar its count with a total of 4.
                ourText_.text = challengeMatchLogInfo.homeOurShootTarget.ToString();
                opponentText_.text = challengeMatchLogInfo.homeOpponentShootTarget.ToString();
                combinedCount = challengeMatchLogInfo.homeOurShootTarget + challengeMatchLogInfo.homeOpponentShootTarget;
                ourProgress_.setValueWithoutText(challengeMatchLogInfo.homeOurShootTarget, combinedCount);
                opponentProgress_.setValueWithoutText(challengeMatchLogInfo.homeOpponentShootTarget, combinedCount);
                combinedCount = 0;
            }
            else if (title == "传球")
            {
                // Passes follow the same pattern. Because both bars share the total, the side with
                // more passes gets the larger value against it.
                ourText_.text = challengeMatchLogInfo.homeOurPass.ToString();
                opponentText_.text = challengeMatchLogInfo.homeOpponentPass.ToString();
                combinedCount = challengeMatchLogInfo.homeOurPass + challengeMatchLogInfo.homeOpponentPass;
                ourProgress_.setValueWithoutText(challengeMatchLogInfo.homeOurPass, combinedCount);
                opponentProgress_.setValueWithoutText(challengeMatchLogInfo.homeOpponentPass, combinedCount);
                combinedCount = 0;
            }
            else if (title == "传球成功率")
            {
                // The displayed title is swapped for a shorter label, while the comparisons still
                // use the full title passed in.
                titleText_.text = "传成率";
                // Successful passes divided by attempted passes, so 45 of 60 gives 0.75.
                // float.ToString prints the raw ratio, not a percentage.
                percent =(float)challengeMatchLogInfo.homeOurPassSuccess / (float)challengeMatchLogInfo.homeOurPass;
                ourText_.text = percent.ToString();
                float opponentPercent = (float)challengeMatchLogInfo.homeOpponentPassSuccess / (float)challengeMatchLogInfo.homeOpponentPass;
                opponentText_.text = opponentPercent.ToString();

                // A total of 1 matches the ratio's range, so each bar shows its own rate rather
                // than a share of a sum.
                ourProgress_.setValueWithoutText(percent, 1);
                opponentProgress_.setValueWithoutText(opponentPercent, 1);
            }
            else if (title == "抢断")
            {
                // Steals use the same count pattern with the Steals fields.
                ourText_.text = challengeMatchLogInfo.homeOurSteals.ToString();
                opponentText_.text = challengeMatchLogInfo.homeOpponentSteals.ToString();
                combinedCount = challengeMatchLogInfo.homeOurSteals + challengeMatchLogInfo.homeOpponentSteals;
                ourProgress_.setValueWithoutText(challengeMatchLogInfo.homeOurSteals, combinedCount);
                opponentProgress_.setValueWithoutText(challengeMatchLogInfo.homeOpponentSteals, combinedCount);
                combinedCount = 0;
            }
            else if (title == "犯规")
            {
                // Fouls work the same way, so the side with more fouls gets the larger value
                // against the shared total.
                ourText_.text = challengeMatchLogInfo.homeOurFoul.ToString();
                opponentText_.text = challengeMatchLogInfo.homeOpponentFoul.ToString();
                combinedCount = challengeMatchLogInfo.homeOurFoul + challengeMatchLogInfo.homeOpponentFoul;
                ourProgress_.setValueWithoutText(challengeMatchLogInfo.homeOurFoul, combinedCount);
                opponentProgress_.setValueWithoutText(challengeMatchLogInfo.homeOpponentFoul, combinedCount);
                combinedCount = 0;
            }
        }
        else   //客场数据
        {
            // The away branch mirrors the home branch title for title, reading the away-prefixed
            // fields instead.
            float percent;
            if (title == "射门")
            {
                // Away shots of 2 against 8 give a total of 10, and each bar receives its own
                // count with that total.
                ourText_.text = challengeMatchLogInfo.awayOurShoot.ToString();
                opponentText_.text = challengeMatchLogInfo.awayOpponentShoot.ToString();
                combinedCount = challengeMatchLogInfo.awayOurShoot + challengeMatchLogInfo.awayOpponentShoot;
                ourProgress_.setValueWithoutText(challengeMatchLogInfo.awayOurShoot, combinedCount);
                opponentProgress_.setValueWithoutText(challengeMatchLogInfo.awayOpponentShoot, combinedCount);
                combinedCount = 0;
            }
            else if (title == "射正")
            {
                ourText_.text = challengeMatchLogInfo.awayOurShootTarget.ToString();
                opponentText_.text = challengeMatchLogInfo.awayOpponentShootTarget.ToString();
                combinedCount = challengeMatchLogInfo.awayOurShootTarget + challengeMatchLogInfo.awayOpponentShootTarget;
                ourProgress_.setValueWithoutText(challengeMatchLogInfo.awayOurShootTarget, combinedCount);
                opponentProgress_.setValueWithoutText(challengeMatchLogInfo.awayOpponentShootTarget, combinedCount);
                combinedCount = 0;
            }
            else if (title == "传球")
            {
                ourText_.text = challengeMatchLogInfo.awayOurPass.ToString();
                opponentText_.text = challengeMatchLogInfo.awayOpponentPass.ToString();
                combinedCount = challengeMatchLogInfo.awayOurPass + challengeMatchLogInfo.awayOpponentPass;
                ourProgress_.setValueWithoutText(challengeMatchLogInfo.awayOurPass, combinedCount);
                opponentProgress_.setValueWithoutText(challengeMatchLogInfo.awayOpponentPass, combinedCount);
                combinedCount = 0;
            }
            else if (title == "传球成功率")
            {
                titleText_.text = "传成率";
                // Same ratio from the away fields, so 30 of 40 gives 0.75.
                percent = (float)challengeMatchLogInfo.awayOurPassSuccess / (float)challengeMatchLogInfo.awayOurPass;
                ourText_.text = percent.ToString();
                float opponentPercent = (float)challengeMatchLogInfo.awayOpponentPassSuccess / (float)challengeMatchLogInfo.awayOpponentPass;
                opponentText_.text = opponentPercent.ToString();

                // As in the home branch, each ratio is given against a total of 1.
                ourProgress_.setValueWithoutText(percent, 1);
                opponentProgress_.setValueWithoutText(opponentPercent, 1);
            }
            else if (title == "抢断")
            {
                // Away steals follow the same count pattern as the home branch.
                ourText_.text = challengeMatchLogInfo.awayOurSteals.ToString();
                opponentText_.text = challengeMatchLogInfo.awayOpponentSteals.ToString();
                combinedCount = challengeMatchLogInfo.awayOurSteals + challengeMatchLogInfo.awayOpponentSteals;
                ourProgress_.setValueWithoutText(challengeMatchLogInfo.awayOurSteals, combinedCount);
                opponentProgress_.setValueWithoutText(challengeMatchLogInfo.awayOpponentSteals, combinedCount);
                combinedCount = 0;
            }
            else if (title == "犯规")
            {
                // Away fouls, again scaled against the sum of both sides' fouls.
                ourText_.text = challengeMatchLogInfo.awayOurFoul.ToString();
                opponentText_.text = challengeMatchLogInfo.awayOpponentFoul.ToString();
                combinedCount = challengeMatchLogInfo.awayOurFoul + challengeMatchLogInfo.awayOpponentFoul;
                ourProgress_.setValueWithoutText(challengeMatchLogInfo.awayOurFoul, combinedCount);
                opponentProgress_.setValueWithoutText(challengeMatchLogInfo.awayOpponentFoul, combinedCount);
                combinedCount = 0;
            }
        }
    }
}
