/*
 * Lists this week's and last week's league standings and scrolls to the player's club. On enable
 * it fetches both rankings, wires the two tab buttons and opens the current-week tab. Each tab
 * goes through load, which restarts one coroutine that rebuilds the rows and then starts a
 * separate scroll animation toward the value stored in f_scrollValue_.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LeaguematchLogBoard : CCMaskBehaviour {
    [SerializeField]
    private Button lastWeekBtn_;

    [SerializeField]
    private Button weekBtn_;

    [SerializeField]
    private GameObject weekSelect_;

    [SerializeField]
    private GameObject lastWeekSelect_;

    [SerializeField]
    private Text tip_;

    [SerializeField]
    private RectTransform conter_;

    [SerializeField]
    private Text text_;

	[SerializeField]
    protected Scrollbar
    scrollBar_;

    private LeagueLog[] leagueLog_;

    float f_scrollValue_ = 0f;

    /// <summary>
    /// Holds the running IELoad coroutine so that a new load can stop a half-built list before
    /// starting another.
    /// </summary>
    System.Collections.IEnumerator reloadLeagueLogIEnumerator_;

	LeagueLog[] weekLog_;

	LeagueLog[] lastWeekLog_;

	int lastWeekMatchLevel_;

	void OnEnable() {
		StartCoroutine(leagueScoreRank());
	}

	IEnumerator leagueScoreRank() {
		LeagueScoreRankWrapper wrapper = new LeagueScoreRankWrapper();
		yield return StartCoroutine(wrapper.sync());
		// On a server error it returns before the tab buttons get listeners.
		if (wrapper.hasServerError) {
			yield break;
		}
		wrapper.syncToMemory();
		weekLog_ = wrapper.scoreRank;
		lastWeekLog_ = wrapper.scoreRankLastWeek;
		tip_.gameObject.SetActive(false);

		weekSelect_.SetActive(false);
		lastWeekSelect_.SetActive(false);	
		// A zero isOpenMatch leaves the board with only the notice text and no tab listeners.
		if (wrapper.isOpenMatch == 0 ) {
			text_.text = "联赛将在05：00开启";
			yield break;
		} else {
			lastWeekBtn_.onClick.AddListener(lastWeekClick);
			weekBtn_.onClick.AddListener(weekClick);
            //调一次按钮事件，目的时为了给他赋上一次值scrollbar的值。因为scrollbar控件如果值没改变，value就是null，无法赋值；
            weekClick();
		}
	}

    void weekClick() {
        tip_.gameObject.SetActive(false);
        weekSelect_.SetActive(true);
        lastWeekSelect_.SetActive(false);
        load(weekLog_, true, GM.current.playerClub.leagueMatchLevel);
    }

	void lastWeekClick() {
        weekSelect_.SetActive(false);
        lastWeekSelect_.SetActive(true);
        // Infers last week's level from the player's rank there: ranks 1–3 give one level lower
        // than now, ranks 4–12 the same level, and lower ranks one level higher unless the current
        // level is below 3. For example, current level 5 and rank 2 give 4. If the club is absent,
        // the field keeps its previous value.
        if (lastWeekLog_.Length != 0) {
			for (int i = 0; i < lastWeekLog_.Length; i++) {
				if (lastWeekLog_[i].id == GM.current.playerClub.id) {
					if (lastWeekLog_[i].rank <= 3) {
						lastWeekMatchLevel_ =GM.current.playerClub.leagueMatchLevel - 1;
					} else if (lastWeekLog_[i].rank <= 12) {
						lastWeekMatchLevel_ = GM.current.playerClub.leagueMatchLevel;
					} else {
						if (GM.current.playerClub.leagueMatchLevel < 3) {
							lastWeekMatchLevel_ = GM.current.playerClub.leagueMatchLevel;
						} else {
							lastWeekMatchLevel_ = GM.current.playerClub.leagueMatchLevel + 1;
						}
					}
				}
			}
            load(lastWeekLog_, false, lastWeekMatchLevel_);
		} else {
            // With no last-week entries the list is emptied and the tip is shown instead.
            UIExtend.CCRemoveAllChildren(conter_);
			tip_.gameObject.SetActive(true);
        }
	}

    public void load(LeagueLog[] leagueLog, bool isClick, int leagueMatchLevel){
        if (reloadLeagueLogIEnumerator_ != null)
        {
            StopCoroutine(reloadLeagueLogIEnumerator_);
        }
        reloadLeagueLogIEnumerator_ = IELoad(leagueLog,isClick,leagueMatchLevel);
        StartCoroutine(reloadLeagueLogIEnumerator_);
    }

    IEnumerator IELoad(LeagueLog[] leagueLog, bool isClick, int leagueMatchLevel) {
        UIExtend.CCRemoveAllChildren(conter_);
        leagueLog_ = leagueLog;
        if (leagueLog != null) {
            int currentIndex = 0;
            for (int i = 0; i < leagueLog.Length; i++) {
                CMM.current.ui.show<LeaguematchLogItem>(conter_).load(leagueLog[i], isClick, leagueMatchLevel);
                if (leagueLog[i].id == GM.current.playerClub.id) {
                    currentIndex = i;
                }
                // Each row is created on its own frame, so a long list builds over several frames.
                yield return new WaitForEndOfFrame();
            }
            setCurrentSrollValue(currentIndex);
            //A coroutine chain set is not possible, the position of the ScroolBar is set on next frame.
            StartCoroutine(delaySetValue());
		}
		if (GM.current.playerClub.leagueMatchMaxLevel == 1) {
			text_.text = "赛季持续时间，周一5:00至周日24:00。E级联赛前8名晋级，D级联赛前5名晋级，S、A、B、C级联赛都为前三名晋级后三名降级。";
		} else if (GM.current.playerClub.leagueMatchMaxLevel == 16) {
			text_.text = "赛季持续时间，周一5:00至周日24:00。E级联赛前8名晋级，D级联赛前5名晋级，S、A、B、C级联赛都为前三名晋级后三名降级。";
		} else {
			text_.text = "赛季持续时间，周一5:00至周日24:00。E级联赛前8名晋级，D级联赛前5名晋级，S、A、B、C级联赛都为前三名晋级后三名降级。";
		}
	}

    /// <summary>
    /// Turns a row index into a scrollbar value using the fixed 85-unit row height and 390-unit
    /// view. For example, 20 rows with the club at index 5 leave 15 rows from it to the end, which
    /// is 1275 of 1700 units, so n = (1275-390)/(1700-390) ≈ 0.68.
    /// </summary>
    void setCurrentSrollValue(int tmpI) {
        float n = 0.0f;
        float itemH = 85.0f;
        float itemBetween = 0.0f;
        int itemCount = leagueLog_.Length;
        float upViewHeight = itemCount - tmpI;
        float viewHeight = 390f;
        float totalBowHeight = itemCount * itemH + itemBetween * (itemCount + 1);
        float upBowHeight = upViewHeight * itemH + itemBetween * (upViewHeight + 1);
        if (totalBowHeight < viewHeight) {
            //完全能显示完
            n = 1.0f;
        } else {
            if (upBowHeight < viewHeight) {
                //上方剩余,已达到底部，不用滚动
                n = 0.0f;
            } else {
                //上方剩余，距离最底部还需要滚动
                n = (upBowHeight - viewHeight) / (totalBowHeight - viewHeight);
            }
        }
        f_scrollValue_ = n;
    }

    /// <summary>
    /// Sweeps the scrollbar down from 1 by the frame's deltaTime until it passes the value captured
    /// at start, then sets the exact stored value after 0.1 s. It is not kept in
    /// reloadLeagueLogIEnumerator_, so a later load does not stop it.
    /// </summary>
    IEnumerator delaySetValue()
    {
        float current = f_scrollValue_;
        float addV = 0;
        while(1-addV>=current)
        {
            yield return new WaitForEndOfFrame();
            addV += GM.current.deltaTime;
            scrollBar_.value = 1 - addV;
        }
        yield return new WaitForSeconds(0.1f);
        scrollBar_.value = f_scrollValue_;
    }
}
