/*
 * Fetches league standings when enabled and fills either the last-week or this-week list, then
 * scrolls that list toward the player's club. loadData chooses the view from isShowLastWeek and
 * whether last week has entries, records the player's last-week ranking, and adds attack results
 * only in the this-week view. battleLogLoad builds the rows, setCurrentSrollValue turns the
 * player's row index into a value stored in f_scrollValue_, and delaySetValue moves the scrollbar
 * to it. On close, the last-week view opens a follow-up board chosen by that ranking.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class BattleLogBoard : MonoBehaviour
{

    [SerializeField] private Text tip_;
    [SerializeField] private RectTransform AttackConter_;

    [SerializeField] private RectTransform lastWeekconter_;
    [SerializeField] private RectTransform thisWeekConter_;

    [SerializeField] private GameObject thisWeek_;
    [SerializeField] private GameObject lastWeek_;


    [SerializeField] private Button closeBtn_;
    [SerializeField] private Button closeXBtn_;

    [SerializeField] protected Scrollbar lastWeekScrollBar_;
    [SerializeField] protected Scrollbar thisWeekScrollBar_;

    [SerializeField] private Transform leftImage_;

    LeagueLog[] leagueLog_;
    LeagueAttackNews[] attackNews_;

    float f_scrollValue_;
    /// <summary>
    /// These are copied from the server response so that closeClick can repeat the same last-week
    /// test that loadData used.
    /// </summary>
    int isShowLastWeek_ = 0;

    int lastWeekLength_;
    bool lastWeek = false;
    int ranking;

    void OnEnable()
    {
        // Data is fetched again on every enable, not only the first.
        StartCoroutine(loadData());
    }

    void Awake()
    {
        tip_.gameObject.SetActive(false);
        // Awake empties both containers and hides both panels and the tip, so that only loadData
        // decides what appears.
        UIExtend.CCRemoveAllChildren(lastWeekconter_);
        UIExtend.CCRemoveAllChildren(thisWeekConter_);
        thisWeek_.SetActive(false);
        lastWeek_.SetActive(false);
        closeBtn_.onClick.AddListener(closeClick);
        closeXBtn_.onClick.AddListener(closeClick);


    }

    IEnumerator loadData()
    {
        LeagueScoreRankWrapper leagueScoreRankWrapper = new LeagueScoreRankWrapper();
        yield return StartCoroutine(leagueScoreRankWrapper.sync());

        // On a server error the coroutine stops before anything is shown, and both panels stay
        // hidden.
        if (leagueScoreRankWrapper.hasServerError)
        {
            yield break;
        }
        leagueScoreRankWrapper.syncToMemory();


        attackNews_ = leagueScoreRankWrapper.leagueAttackNews;


        isShowLastWeek_ = leagueScoreRankWrapper.isShowLastWeek;
        lastWeekLength_ = leagueScoreRankWrapper.scoreRankLastWeek.Length;
        //获取本俱乐部所在联赛的上周排名
        if (leagueScoreRankWrapper.scoreRankLastWeek.Length != 0) {





            // ranking is the 1-based index of the player's club in last week's array, so a match
            // at index 2 gives 3. If the club is absent, ranking keeps its earlier value, which
            // starts at 0.
            for (int i = 0; i < leagueScoreRankWrapper.scoreRankLastWeek.Length; i++) {
                if (GM.current.playerClub.id == leagueScoreRankWrapper.scoreRankLastWeek [i].id) {
                    ranking = i + 1;
                }
            }




        }

        //显示上周的阵容
        if (leagueScoreRankWrapper.isShowLastWeek == 0 && leagueScoreRankWrapper.scoreRankLastWeek.Length != 0)
        {
            // Reached only when the flag is 0 and last week has entries, while the next branch
            // needs the flag to be 1; any other combination shows neither panel. lastWeek is
            // assigned after load starts battleLogLoad, which still works because that coroutine
            // waits for the end of the frame before reading it.
            load(leagueScoreRankWrapper.scoreRankLastWeek, false);
            lastWeek_.SetActive(true);
            lastWeek = true;
        } else if (leagueScoreRankWrapper.isShowLastWeek == 1)
        {
            load(leagueScoreRankWrapper.scoreRank, true);
            thisWeek_.SetActive(true);
            lastWeek = false;
            loadAttack();
        }
    }

    void loadAttack(){
        if (attackNews_ != null) {
            int count = 0;
            for (int i = 0; i < attackNews_.Length; i++) {
                // A result is listed when either goal count is non-negative. count lets the empty
                // tip appear only when no row was added, and a null attackNews_ leaves the tip
                // untouched.
                if (attackNews_[i].ourGoal >= 0 || attackNews_[i].ncpGoal >= 0) {
					BattleAttackNews newsItem = CMM.current.ui.show<BattleAttackNews>(AttackConter_);
					newsItem.load(attackNews_[i]);
                    count++;
                }
            }
            if (count > 0) {
                tip_.gameObject.SetActive(false);
                return;
            }
            tip_.gameObject.SetActive(true);
        }
    }

    void load(LeagueLog[] leagueLog, bool isClick)
    {
        leagueLog_ = leagueLog;
        StartCoroutine(battleLogLoad(leagueLog, isClick));
    }

    IEnumerator battleLogLoad(LeagueLog[] leagueLog, bool isClick)
    {
        if (leagueLog != null)
        {

            yield return new WaitForEndOfFrame();

            int tmpI = 0;
            for (int i = 0; i < leagueLog.Length; i++)
            {
                // tmpI ends as the index of the last row whose id matches the player's club, or 0
                // if none does.
                BattleLogItem BattleLogItem = CMM.current.ui.show<BattleLogItem>();
                if (lastWeek)
                {
                   BattleLogItem.transform.SetParent(lastWeekconter_);
                }else{

                    BattleLogItem.transform.SetParent(thisWeekConter_);
                }


                BattleLogItem.load(leagueLog[i], isClick);
                if (leagueLog[i].id == GM.current.playerClub.id)
                {
                    tmpI = i;
                }
            }
            if (lastWeek)
            {
                
                // The second argument becomes the visible content height used in the scroll
                // calculation.
                setCurrentSrollValue (tmpI, 308f);
                StartCoroutine(delaySetValue(lastWeekScrollBar_));
            }else{
                
                setCurrentSrollValue (tmpI, 356f);
                StartCoroutine(delaySetValue(thisWeekScrollBar_));
            }
        }
    }
    void raceTableClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<leagueRaceTableBoard>();
        closeClick();
    }

    void closeClick()
    {
        
        if (isShowLastWeek_ == 0 && lastWeekLength_ > 0)
        {
            if (ranking == 1)
            {
                
                // Ranking 1 opens one board, and any other ranking, including 0 when the club was
                // not found, opens the other; both receive the ranking.
                CMM.current.ui.show<LeagueLevelUpBoard>().load(ranking);
            }else{
                
                CMM.current.ui.show<LeagueUpGradeBoard>().load(ranking);
            }
        }
        transform.CCClose (true);
    }

    void setCurrentSrollValue(int tmpI, float hight)
    {


        // With porsion at 0, spacing adds nothing and contentHight is simply hight. For example,
        // 20 rows of 55 make 1100; a player at index 5 leaves 15 rows, or 825. With a height of
        // 356 this gives (825-356)/(1100-356) ≈ 0.63.
        float srollValue = 0;


        float cellHight = 55f;
        float porsion = 0;

        int allCount = leagueLog_.Length;
        float currentCount = allCount - tmpI;

        float contentHight = 379f;
        contentHight = hight;




        float porsionHitht = allCount * cellHight + porsion * (allCount + 1);
        float curentHight = currentCount * cellHight + porsion * (currentCount + 1);

        // If every row fits in view the value is 1; if the rows from the player's onward fit in
        // view it is 0.
        if (porsionHitht < contentHight)
        {
            srollValue = 1;
        }else if (curentHight < contentHight)
        {
            srollValue = 0;
        }else
        {
            srollValue = (curentHight - contentHight) / (porsionHitht - contentHight);
        }


        f_scrollValue_ = srollValue;
        
    }

    IEnumerator delaySetValue(Scrollbar scrollBar)
    {

        // The target is copied so the loop bound stays fixed. The value drops from 1 by one
        // deltaTime per frame until it would pass below the target, and after 0.1 s it is set
        // exactly to f_scrollValue_. A target of 0.63 at 0.016 per frame takes about 23 frames.
        float _f_scrollValue_ = f_scrollValue_;
        float timer = 0;
        while(1 - timer >= _f_scrollValue_)
        {
            yield return new WaitForEndOfFrame();


            timer += GM.current.deltaTime;
            scrollBar.value = 1 - timer;

        }

        yield return new WaitForSeconds(0.1f);

        scrollBar.value = f_scrollValue_;
    }
}
