/*
 * Adds club-level helpers for chat bans, union membership, activity "seen" flags kept on disk,
 * rank rewards, homepage rank rows, tutorial guide state, main-task checks, and picking lineup and
 * bench cards. Guide queries and updates go through passGuide and closeGuide on guideStates. Many
 * helpers act on DFCGM.current.PRIVORAPlayerClub rather than on this instance.
 * compareAsyncActivityEndTime builds or rebuilds the disk cache of activity flags, and
 * updateDiskActivityData marks one tab as visited; both set asyncActivityEndTime. The card methods
 * clear and refill the shared privoraCards dictionary, so after any call it reflects only that
 * last call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Linq;
using System.Security.Cryptography;
using LitJson;

//club
public partial class PRIVORAPlayerClubData : PRIVORATeamData,IDFCDataEventListener
{
    /// <summary>
    /// Returns true only when both ban bounds are set, the server date lies within the start and
    /// end dates, and the server time falls between start and end, inclusive at both ends. Example:
    /// start 10:00 and end 12:00 on the server's day give true at 11:00 and at 12:00 exactly, and
    /// false at 12:00:01.
    /// </summary>
    public bool IsFobidenTalk()
    {
        // default_time marks an unset bound, so a missing start or end means no ban.
        if (prohibitTalkStartTime == PRIVORAObj.default_time)
        {
            return false;
        }
        if (prohibitTalkEndTime == PRIVORAObj.default_time)
        {
            return false;
        }
      
        // The date-only checks reject early when the server day lies outside the ban's span of
        // days; the exact comparison follows.
        if (prohibitTalkStartTime.Date > serverTime.Date)
        {
            return false;
        }
        if (prohibitTalkEndTime.Date < serverTime.Date)
        {
            return false;
        }
        // Each DateTime is turned into text and parsed again by getTimeSenconds, so all three
        // values are compared as seconds counted from the same fixed base.
        if (getTimeSenconds(prohibitTalkEndTime.ToString()) >= getTimeSenconds(serverTime.ToString()) && getTimeSenconds(serverTime.ToString()) >= getTimeSenconds(prohibitTalkStartTime.ToString()))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns -1 for null or empty input; otherwise returns the seconds between 1900-1-1 00:00:00
    /// and the parsed time. Example: "1900-1-2 00:01:00" gives 86400 + 60 = 86460.
    /// </summary>
    long getTimeSenconds(string ctime)
    {
        if (String.IsNullOrEmpty(ctime))
        {
            return -1;
        }
        DateTime ymd = Convert.ToDateTime("1900-1-1 00:00:00");
        // Convert.ToDateTime parses with the current culture, so the text must be in a format that
        // culture accepts.
        DateTime time = Convert.ToDateTime(ctime);
        TimeSpan dt = time.Subtract(ymd);

        return long.Parse(dt.TotalSeconds.ToString());
    }

    /// <summary>
    /// Reads the global club instance, not this one. Any societyId above zero counts as membership.
    /// </summary>
    public bool IsJoinUnion()
    {
        return DFCGM.current.PRIVORAPlayerClub.societyId > 0;
    }
    /// <summary>
    /// Syncs the on-disk "seen" flags with the tabs now shown. The file is keyed by channel, area
    /// and account in the path, plus the club id. With no cache, every tab is saved with flag 0.
    /// With a cache, a tab keeps flag 1 only when an entry matches both its id and its endTime. A
    /// tab whose endTime changed therefore counts as unseen again. Tabs no longer shown are dropped
    /// from the saved record.
    /// </summary>
    public void compareAsyncActivityEndTime(PRIVORAAsyncActivityShowTabs[] activityShowTabs)
    {
        string path = string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
        PRIVORAAsyncActivityEndTime ActivityEndTimecacheResponse = PRIVORADiskDataFactory.createFromDisk<PRIVORAAsyncActivityEndTime>(path, DFCGM.current.PRIVORAPlayerClub.id, PRIVORALineupType.None);

        // No cache on disk is treated as the first visit. Every tab starts unseen, and the global
        // "all activities seen" flag is set to false.
        if (ActivityEndTimecacheResponse == null)
        {
            List<PRIVORAActivityEndTime> activityEndTimesTemp = new List<PRIVORAActivityEndTime>();
            for (int i = 0, len = activityShowTabs.Length; i < len; i++)
            {
                PRIVORAActivityEndTime activityEndTemp = new PRIVORAActivityEndTime();
                activityEndTemp.id = activityShowTabs[i].id;
                activityEndTemp.endTime = activityShowTabs[i].endTime;
                activityEndTemp.flag = 0;//缓存flag为0 ，说明这个模块从来没有看过
                activityEndTimesTemp.Add(activityEndTemp);
            }
            ActivityEndTimecacheResponse = new PRIVORAAsyncActivityEndTime();
            ActivityEndTimecacheResponse.activityEndTimes = new PRIVORAActivityEndTime[activityShowTabs.Length];
            ActivityEndTimecacheResponse.activityEndTimes = activityEndTimesTemp.ToArray();

            ActivityEndTimecacheResponse.saveResponse(path, DFCGM.current.PRIVORAPlayerClub.id);
            //第一次打开把 img 按钮都 加载激活动画
            PRIVORAGlobalVariable.isFinishAllActivitys_ = false;
        }
        else
        {
            //玩家不是第一次打开活动界面
            PRIVORAGlobalVariable.isFinishAllActivitys_ = true;
            List<PRIVORAActivityEndTime> activityEndTimesTemp = new List<PRIVORAActivityEndTime>();
            // Starts from true and drops to false as soon as any tab ends up with flag 0.
            for (int i = 0, len = activityShowTabs.Length; i < len; i++)
            {
                PRIVORAActivityEndTime activityEndTemp = new PRIVORAActivityEndTime();
                activityEndTemp.id = activityShowTabs[i].id;
                activityEndTemp.endTime = activityShowTabs[i].endTime;
                if (asyncActivityEndTime == null)
                {
                    asyncActivityEndTime = ActivityEndTimecacheResponse;
                }

                // Example: cache {id 3, endTime E, flag 1} and tab {id 3, endTime E} give flag 1.
                // The same tab with a different endTime matches nothing and stays unseen.
                for (int j = 0, lenx = ActivityEndTimecacheResponse.activityEndTimes.Length; j < lenx; j++)
                {
                    if (activityShowTabs[i].endTime == ActivityEndTimecacheResponse.activityEndTimes[j].endTime
                        && activityShowTabs[i].id == ActivityEndTimecacheResponse.activityEndTimes[j].id)
                    {
                        if (ActivityEndTimecacheResponse.activityEndTimes[j].flag == 1)
                        {
                            activityEndTemp.flag = 1;
                        }
                        else
                        {
                            activityEndTemp.flag = 0;
                            PRIVORAGlobalVariable.isFinishAllActivitys_ = false;//说明有缓存时间，但是 flag为0，说明有没有看过的活动模块
                        }
                    }
                }
                // Also covers tabs with no id-and-endTime match in the cache, whose flag was never
                // assigned in the inner loop.
                if (activityEndTemp.flag == 0)
                {
                    PRIVORAGlobalVariable.isFinishAllActivitys_ = false;
                }
                activityEndTimesTemp.Add(activityEndTemp);
            }
            //数据替换，只是更新活动开启的时间
            PRIVORAAsyncActivityEndTime ActivityEndTimecacheResponseTemp = new PRIVORAAsyncActivityEndTime();
            ActivityEndTimecacheResponseTemp.activityEndTimes = new PRIVORAActivityEndTime[activityShowTabs.Length];
            ActivityEndTimecacheResponseTemp.activityEndTimes = activityEndTimesTemp.ToArray();
            ActivityEndTimecacheResponseTemp.saveResponse(path, DFCGM.current.PRIVORAPlayerClub.id);
        }
        asyncActivityEndTime = ActivityEndTimecacheResponse;
    }
    /// <summary>
    /// Marks one tab as visited in the disk cache and keeps every other entry's id, endTime and
    /// flag. Entries match by id only. Example: cache [{1, flag 0}, {2, flag 0}] and tab id 2 give
    /// [{1, 0}, {2, 1}]. With no cache on disk nothing is saved, and asyncActivityEndTime becomes
    /// null.
    /// </summary>
    public void updateDiskActivityData(PRIVORAAsyncActivityShowTabs activityShowTab)
    {
        string path = string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
        PRIVORAAsyncActivityEndTime ActivityEndTimecacheResponse = PRIVORADiskDataFactory.createFromDisk<PRIVORAAsyncActivityEndTime>(path, DFCGM.current.PRIVORAPlayerClub.id, PRIVORALineupType.None);
        if (ActivityEndTimecacheResponse != null)
        {
            List<PRIVORAActivityEndTime> activityEndTimesTemp = new List<PRIVORAActivityEndTime>();
            //替换掉activityEndTimes； 
            PRIVORAAsyncActivityEndTime ActivityEndTimecacheResponseTemp = new PRIVORAAsyncActivityEndTime();
            ActivityEndTimecacheResponseTemp.activityEndTimes = new PRIVORAActivityEndTime[ActivityEndTimecacheResponse.activityEndTimes.Length];
            for (int i = 0; i < ActivityEndTimecacheResponse.activityEndTimes.Length; i++)
            {
                PRIVORAActivityEndTime activityEndTemp = new PRIVORAActivityEndTime();
                activityEndTemp.id = ActivityEndTimecacheResponse.activityEndTimes[i].id;
                activityEndTemp.endTime = ActivityEndTimecacheResponse.activityEndTimes[i].endTime;
                // A visited tab is set to 1 whatever its old flag was; flags never go from 1 back
                // to 0 here.
                if (ActivityEndTimecacheResponse.activityEndTimes[i].id == activityShowTab.id)
                {
                    //更新flag为1 说明玩家去过这个模块了
                    activityEndTemp.flag = 1;
                }//如果之前就去过就不管
                else
                {
                    if (ActivityEndTimecacheResponse.activityEndTimes[i].flag == 1)
                    {
                        //更新flag为1 说明玩家去过这个模块了
                        activityEndTemp.flag = 1;
                    }
                    else
                    {
                        activityEndTemp.flag = 0;
                    }
                }
                activityEndTimesTemp.Add(activityEndTemp);
            }
            ActivityEndTimecacheResponseTemp.activityEndTimes = activityEndTimesTemp.ToArray();
            ActivityEndTimecacheResponse = ActivityEndTimecacheResponseTemp;
            ActivityEndTimecacheResponse.saveResponse(path, DFCGM.current.PRIVORAPlayerClub.id);
        }
        asyncActivityEndTime = ActivityEndTimecacheResponse;
    }
    /// <summary>
    /// 获取itemGroup 根据排名
    /// </summary>
    /// <returns>The item group item by rank.</returns>
    /// <param name="rank">Rank.</param>
    public PRIVORAItemGroupItem[] GetItemGroupItemByRank(int rank, PRIVORARankRewardData[] rankRewardData)
    {
        if (rankRewardData != null)
        {
            for (int i = 0, len = rankRewardData.Length; i < len; i++)
            {
                if (rank >= rankRewardData[i].start && rank <= rankRewardData[i].end)
                {
                    PRIVORAItemGroup itemGroupTemp = rankRewardData[i].itemGroupStr;
                    if (itemGroupTemp != null)
                    {
                        return itemGroupTemp.groupItems;
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Builds homepage rows: first the caller's own row (unless hideFirstMe is true), then the
    /// first lenght entries, or fewer if rankdatas is shorter. Example: 25 entries with the
    /// defaults give 11 rows, own row plus the top 10. Null or empty rankdatas gives an empty
    /// array, even when an own row is supplied.
    /// </summary>
    public PRIVORAHomePageRankData[] GetHomePageRankData<T>(T[] rankdatas, T rankdata, bool hideFirstMe = false, int lenght = 10)
    {
        var results = new List<PRIVORAHomePageRankData>();
        if (rankdatas == null || rankdatas.Length == 0)
        {
            return results.ToArray();
        }
        if (hideFirstMe == false) //hideFirstMe: 默认显示 true 不显示
        {
            var rankMe = getOneHomePageRankData(typeof(T).Name, rankdata); //自己
            results.Add(rankMe);
        }
        var top = rankdatas.Length > lenght ? lenght : rankdatas.Length; //十大
        for (int i = 0; i < top; i++)
        {
            var rank = getOneHomePageRankData(typeof(T).Name, rankdatas[i]);
            results.Add(rank);
        }
        return results.ToArray();
    }
    /// <summary>
    /// Picks fields by the compile-time type name of T, not the object's runtime type. The types
    /// name their id and name fields differently, so each case maps them onto rank, clubId and
    /// clubName. A null rankdata yields a placeholder with rank and clubId of -99 and an empty
    /// name. A type name not listed returns an entry with its field defaults.
    /// </summary>
    PRIVORAHomePageRankData getOneHomePageRankData<T>(string typeName, T rankdata)
    {
        var entry = new PRIVORAHomePageRankData();
        if (rankdata == null)
        {
            entry.rank = -99;
            entry.clubId = -99;
            entry.clubName = "";
            return entry;
        }
        switch (typeName)
        {
            case "PRIVORAHomePageRankData":
                var homePageRankData = rankdata as PRIVORAHomePageRankData;
                entry.rank = homePageRankData.rank;
                entry.clubId = homePageRankData.id;
                entry.clubName = homePageRankData.clubName;
                break;
            case "PRIVORARankData":
                var rankData = rankdata as PRIVORARankData;
                entry.rank = rankData.rank;
                entry.clubId = rankData.id;
                entry.clubName = rankData.clubName;
                break;
            case "PRIVORAQualifyingClub":
                var qualifyingClub = rankdata as PRIVORAQualifyingClub;
                entry.rank = qualifyingClub.rank;
                entry.clubId = qualifyingClub.clubId;
                entry.clubName = qualifyingClub.clubName;
                break;
            case "PRIVORASocietyRankData":
                var societyRankData = rankdata as PRIVORASocietyRankData;
                entry.rank = societyRankData.rank;
                entry.clubId = societyRankData.id;
                entry.clubName = societyRankData.name;
                break;
            case "PRIVORASocietyWarInfo":
                var societyWarInfo = rankdata as PRIVORASocietyWarInfo;
                entry.rank = societyWarInfo.rank;
                entry.clubId = societyWarInfo.societyId;
                entry.clubName = societyWarInfo.societyName;
                break;
            case "PRIVORASnatchPointsInfo":
                var snatchPointsInfo = rankdata as PRIVORASnatchPointsInfo;
                entry.rank = snatchPointsInfo.rank;
                entry.clubId = snatchPointsInfo.clubId;
                entry.clubName = snatchPointsInfo.name;
                break;
            case "PRIVORATowerRankData":
                var towerRankData = rankdata as PRIVORATowerRankData;
                entry.rank = towerRankData.rank;
                entry.clubId = towerRankData.clubId;
                entry.clubName = towerRankData.clubName;
                break;
            case "PRIVORASuperDrawCarInfo":
                var superDrawCarInfo = rankdata as PRIVORASuperDrawCarInfo;
                entry.rank = superDrawCarInfo.rank;
                entry.clubId = superDrawCarInfo.clubId;
                entry.clubName = superDrawCarInfo.clubName;
                break;
        }

        return entry;
    }
    #region 新手引导
    /// <summary>
    /// 过去是第几步引导
    /// </summary>
    /// <returns></returns>
    public bool passGuide(PRIVORAGuideStateType guideStateType)
    {
        return passGuide((int)guideStateType);
    }

    /// <summary>
    /// True only when guideStates holds an entry with this id whose state is 1. A null or empty
    /// list, or a missing id, gives false. With duplicate ids the first entry decides.
    /// </summary>
    public bool passGuide(int guideId)
    {
        if (guideStates != null && guideStates.Length > 0)
        {
            var guide = guideStates.FirstOrDefault(a => a.id == guideId);
            return guide != null && guide.state == 1;
        }
        return false;
    }

    /// <summary>
    /// 关闭指定guide
    /// </summary>
    public void closeGuide(PRIVORAGuideStateType guideStateType)
    {
        closeGuide((int)guideStateType);
    }

    /// <summary>
    /// Sets the first matching entry's state to 1, in memory only; nothing here saves or sends it.
    /// A null or empty list is ignored without a log; an unknown id is logged.
    /// </summary>
    public void closeGuide(int guideId)
    {
        if (guideStates != null && guideStates.Length > 0)
        {
            var guide = guideStates.FirstOrDefault(a => a.id == guideId);
            if (guide != null)
                guide.state = 1;
            else
            {
                Debug.Log("Guide Id is not found : " + guideId);
            }
        }
    }
    /// <summary>
    ///  重置指定guide
    /// </summary>
    /// <param name="guideStateType"></param>
    public void resetGuide(PRIVORAGuideStateType guideStateType)
    {
        resetGuide((int) guideStateType);
    }

    /// <summary>
    /// Undoes closeGuide by setting the first matching entry's state back to 0, under the same
    /// rules for a missing list or id.
    /// </summary>
    public void resetGuide(int guideId)
    {
        if (guideStates != null && guideStates.Length > 0)
        {
            var guide = guideStates.FirstOrDefault(a => a.id == guideId);
            if (guide != null)
                guide.state = 0;
            else
            {
                Debug.Log("Guide Id is not found : " + guideId);
            }
        }
    }

    /// <summary>
    /// Unknown ids are skipped silently. guideIds must be non-null whenever guideStates has
    /// entries, because its Length is read.
    /// </summary>
    public void resetGuides(int[] guideIds)
    {
        if (guideStates != null && guideStates.Length > 0)
        {
            for (int i = 0; i < guideIds.Length; i++)
            {
                var guide = guideStates.FirstOrDefault(a => a.id == guideIds[i]);
                if (guide != null)
                    guide.state = 0;
            }
        }
    }

    public void checkNoForceGuide()
    {
        // Only clears HaveGuide; it does not touch guideStates.
        HaveGuide = false;
    }

    /// <summary>
    /// Each "is" helper is true while its guide id has not passed, and its "close" partner marks
    /// that id as passed. All of them act on the global club instance.
    /// </summary>
    public bool is2PersonPassMeiXiPassToSuYaLeiSi()
    {
        return DFCGM.current.PRIVORAPlayerClub.passGuide(51) == false;
    }

    public void close2PersonPassMeiXiPassToSuYaLeiSi()
    {
        DFCGM.current.PRIVORAPlayerClub.closeGuide(51);
    }

    public bool is2PersonPassSuYaLeiSiPassToMeiXi()
    {
        return DFCGM.current.PRIVORAPlayerClub.passGuide(52) == false;
    }

    public void close2PersonPassSuYaLeiSiPassToMeiXi()
    {
        DFCGM.current.PRIVORAPlayerClub.closeGuide(52);
    }

    public bool is3PersonPassAToB()
    {
        return DFCGM.current.PRIVORAPlayerClub.passGuide(61) == false;
    }

    public void close3PersonPassAToB()
    {
        DFCGM.current.PRIVORAPlayerClub.closeGuide(61);
    }

    public bool is3PersonPassBToC()
    {
        return DFCGM.current.PRIVORAPlayerClub.passGuide(62) == false;
    }

    public void close3PersonPassBToC()
    {
        DFCGM.current.PRIVORAPlayerClub.closeGuide(62);
    }

    public bool is3PersonPassCToA()
    {
        return DFCGM.current.PRIVORAPlayerClub.passGuide(63) == false;
    }

    public void close3PersonPassCToA()
    {
        DFCGM.current.PRIVORAPlayerClub.closeGuide(63);
    }

    public bool isFirstEnterGame()
    {
        return false;
    }

    public bool isNewClub()
    {
        return false;
    }

    /// <summary>
    /// True in the window after guide 207 has passed and before guide 300 has.
    /// </summary>
    public bool isCoach()
    {
        return DFCGM.current.PRIVORAPlayerClub.passGuide(207) && !DFCGM.current.PRIVORAPlayerClub.passGuide(300);
    }

    /// <summary>
    /// False only while guide 207 has passed and guide 904 has not. It is true both before 207 and
    /// after 904.
    /// </summary>
    public bool isQualify()
    {
        return !DFCGM.current.PRIVORAPlayerClub.passGuide(207) || DFCGM.current.PRIVORAPlayerClub.passGuide(904);
    }

    /// <summary>
    /// True after guide 207 and before guide 400.
    /// </summary>
    public bool isQualifyLineup1()
    {
        return DFCGM.current.PRIVORAPlayerClub.passGuide(207) && !DFCGM.current.PRIVORAPlayerClub.passGuide(400);
    }

    /// <summary>
    /// True in either of two windows: after 505 and before 506, or after 506 and before 800.
    /// </summary>
    public bool isQualifyLineup2()
    {
        return (DFCGM.current.PRIVORAPlayerClub.passGuide(505) && !DFCGM.current.PRIVORAPlayerClub.passGuide(506)) ||
            (DFCGM.current.PRIVORAPlayerClub.passGuide(506) && !DFCGM.current.PRIVORAPlayerClub.passGuide(800));
    }

    public bool isQualifyOverMatch()
    {
        // True after guide 904 and before Guide1003.
        return DFCGM.current.PRIVORAPlayerClub.passGuide(904) && !DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1003);
    }

    public bool isAutoPlayGuideFinishUseForLock()
    {
        return false;
    }

    public bool isOpenAutoPlay()
    {
        // Both conditions are needed: cupYoung must be exactly 0 and level exactly 1.
        if(DFCGM.current.PRIVORAPlayerClub.cupYoung==0&&DFCGM.current.PRIVORAPlayerClub.level==1)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 进入主线任务专业模式引导
    /// </summary>
    /// <returns></returns>
    public bool isZhuXianRenWuZhuanYeMoShiFinishUseForLock()
    {
        if (DFCGM.current.PRIVORAPlayerClub.cupYoung < 1)
        {
            return false;
        }
        bool isFinishGuide = true; 
        if (taskMains == null)//taskmains is nill show pro model
        {
            return isFinishGuide;
        }
        for (int i = 0; i < taskMains.Length; i++)
        {
            PRIVORAAsyncTaskMain taskMain = taskMains[i];
            if (taskMain.taskId == 1)
            {
                if (taskMain.state == PRIVORATaskMainState.Uncompleted)
                {
                    isFinishGuide = false;
                    break;
                }
                else if (taskMain.state == PRIVORATaskMainState.Completed)
                {
                    isFinishGuide = true;
                    break;
                }
            }
        }
        return isFinishGuide;
    }
    /// <summary>
    /// 完成主线任务第一章第一节模式更新为专业模式的引导
    /// </summary>
    /// <returns></returns>
    public bool isZhuXianRenWuZhuanYeMoShiFinish()
    {
        bool isFinishGuide = true;
        if (taskMains == null)
        {
            return isFinishGuide;
        }
        for (int i = 0; i < taskMains.Length; i++)
        {
            PRIVORAAsyncTaskMain taskMain = taskMains[i];
            if (taskMain.taskId == 4)
            {
                if (taskMain.state == PRIVORATaskMainState.Uncompleted)
                {
                    isFinishGuide = false;
                }
                break;
            }
        }
        return isFinishGuide;
    }
    /// <summary>
    /// Same rule as the task 4 check, for any taskId. Only the first matching entry is read, and
    /// only Uncompleted gives false.
    /// </summary>
    public bool isZhuXianRenWuFinish(int taskId)
    {
        bool isFinishGuide = true;
        if (taskMains == null)
        {
            return isFinishGuide;
        }
        for (int i = 0; i < taskMains.Length; i++)
        {
            PRIVORAAsyncTaskMain taskMain = taskMains[i];
            if (taskMain.taskId == taskId)
            {
                if (taskMain.state == PRIVORATaskMainState.Uncompleted)
                {
                    isFinishGuide = false;
                }
                break;
            }
        }
        return isFinishGuide;
    }

    /// <summary>
    /// Returns the lineup's cards in starting-id order. Starting ids not found among the cards are
    /// skipped. When cards share an id, the first is kept and later ones are logged. Example: card
    /// ids [5, 7, 9] with starting ids [9, 5, 9, 4] give [9, 5], and privoraCards is left holding
    /// card 7.
    /// </summary>
    public PRIVORACard[] getLineupCards(PRIVORALineup tlineup, PRIVORACard[] cardsData = null)
    {
        // privoraCards is a shared field used as scratch space, so every call clears whatever a
        // previous call left in it.
        privoraCards.Clear();
        PRIVORACard[] tempCards = cardsData;
        if (cardsData == null)
        {
            // Without explicit data, cards come from the global club instance, not this one.
            tempCards = DFCGM.current.PRIVORAPlayerClub.cards;
        }

        for (int i = 0; i < tempCards.Length; i++)
        {
            PRIVORACard card = tempCards[i];
            if (!privoraCards.ContainsKey(card.id))
                privoraCards.Add(card.id, card);
            else
                Debug.Log("<color=yellow> Card ID : " + card.id + " is exist</color>");
        }
        List<PRIVORACard> cards = new List<PRIVORACard>();

        for (int i = 0; i < tlineup.cardStartingIds.Length; i++)
        {
            int cardStartingId = tlineup.cardStartingIds[i];
            if (privoraCards.ContainsKey(cardStartingId))
            {
                PRIVORACard card = privoraCards[cardStartingId];

                cards.Add(card);
                // Removing the id means a starting id listed twice yields the card once, and
                // afterwards privoraCards holds only the cards outside the lineup.
                privoraCards.Remove(cardStartingId);
            }
        }
        return cards.ToArray();
    }
    public PRIVORACard[] getLineupCards()
    {
        // Uses this instance's home lineup.
        return getLineupCards(lineup);
    }

    /// <summary>
    /// homeOrGuest = 0 (home)  
    /// </summary>
    /// <returns>The lineup cards abillity.</returns>
    public int getLineupCardsAbillity(int homeOrGuest)
    {
        if (homeOrGuest == 0)
        {
            return getLineupCards().Select((PRIVORACard a, int i) =>
            {
                return a.getAbilityValueByFormation(DFCGM.current.PRIVORAPlayerClub.lineup.formation, i);
            }).Sum() * 7;
        }
        else
        {
            return getLineupCards(lineupGuest).Select((PRIVORACard a, int i) =>
            {
                return a.getAbilityValueByFormation(DFCGM.current.PRIVORAPlayerClub.lineupGuest.formation, i);
            }).Sum() * 7;
        }
    }

    /// <summary>
    /// 获取备用card的排版.
    /// </summary>
    /// <returns>The prep cards.</returns>
    /// <param name="cardsData">Cards data.</param>

    public PRIVORACard[] getPrepCards(PRIVORACard[] cardsData, PRIVORALineup tLineup)
    {
        PRIVORACard[] tempCards = cardsData;
        privoraCards.Clear();
        for (int i = 0; i < tempCards.Length; i++)
        {
            PRIVORACard card = tempCards[i];
            privoraCards.Add(card.id, card);
        }

        //当前阵容列表(此时还未能获取到当前阵容card)
        for (int i = 0; i < tLineup.cardStartingIds.Length; i++)
        {
            int cardStartingId = tLineup.cardStartingIds[i];
            if (privoraCards.ContainsKey(cardStartingId))
            {
                privoraCards.Remove(cardStartingId);
            }
        }
        PRIVORACard[] cards = null;
        cards = privoraCards.Values.ToArray();
        Array.Sort(cards, new PRIVORACardOrderComparer());
        return cards;
    }
    /// <summary>
    /// Unless isAll is true, keeps only cards whose first position maps by mini() to
    /// cardPostionMini. The result is ordered by lockClubId ascending, then isNew descending, then
    /// abilityValue descending. OrderBy is a stable sort, so full ties keep their input order.
    /// </summary>
    public PRIVORACard[] benchCardSorted(PRIVORACard[] cards, PRIVORACardPostionMini cardPostionMini, bool isAll = false)
    {
        PRIVORACard[] selectCards = cards;
        if (!isAll)
        {
            selectCards = cards.Where(a => a.footballerPosition1.mini() == cardPostionMini).ToArray();
        }
        return selectCards.OrderBy(a => a.lockClubId).ThenByDescending(a=>a.isNew).ThenByDescending(a => a.abilityValue).ToArray();
    }
    /// <summary>
    /// 获取当前球员列表中除了当前上阵球员的card
    /// </summary>
    /// <returns>The prep cards.</returns>
    /// <param name="cardsData">Cards data.</param>
    /// <param name="currentLineupCards">Current lineup cards.</param>
    public PRIVORACard[] getPrepCards(PRIVORACard[] cardsData, PRIVORACard[] currentLineupCards)
    {
        PRIVORACard[] tempCards = cardsData;
        privoraCards.Clear();
        for (int i = 0; i < tempCards.Length; i++)
        {
            PRIVORACard card = tempCards[i];
            privoraCards.Add(card.id, card);
        }
        for (int i = 0; i < currentLineupCards.Length; i++)
        {
            int cardId = currentLineupCards[i].id;
            if (privoraCards.ContainsKey(cardId))
            {
                privoraCards.Remove(cardId);
            }
        }
        PRIVORACard[] cards = null;
        cards = privoraCards.Values.ToArray();
        Array.Sort(cards, new PRIVORACardOrderComparer());
        return cards;
    }
    /// <summary>
    /// 重新设置球员能力值
    /// </summary>
    public void resetCardLineup()
    {
        // sumFetter is true only while the loop runs, and fatterNumber is zeroed first. Afterwards
        // every card's abilityValue equals its newAbilityValue.
        sumFetter = true;
        fatterNumber = 0;
        for (int i = 0; i < cards.Length; i++)
        {
            PRIVORACard card = cards[i];
            card.abilityValue = card.newAbilityValue;
        }
        sumFetter = false;
    }
    /// <summary>
    /// 获取备用sp卡.
    /// </summary>
    /// <returns>The cache sou lstone card.</returns>
    public PRIVORACard[] getCacheSoulStoneCard()
    {
        // Returns the stored array itself, so callers that change its elements change the club's
        // data.
        return soulStoneCards;
    }
    /// <summary>
    /// 获取排序后的战报.
    /// </summary>
    /// <returns>The sorted arena logs.</returns>
    public PRIVORAArenaLog[] getSortedArenaLogs()
    {
        List<PRIVORAArenaLog> logs = new List<PRIVORAArenaLog>();
        if (arenaLogs != null)
        {
            // Wins come first, sorted by PRIVORAArenaLogOrderComparer. All other logs follow in their
            // stored order, unsorted. A null list gives an empty array.
            PRIVORAArenaLog[] wLogs = arenaLogs.Where(a => a.state == PRIVORAArenaMatchLogState.Win).ToArray();
            PRIVORAArenaLog[] fLogs = arenaLogs.Where(a => a.state != PRIVORAArenaMatchLogState.Win).ToArray();
            Array.Sort(wLogs, new PRIVORAArenaLogOrderComparer());
            logs.AddRange(wLogs);
            logs.AddRange(fLogs);
        }
        return logs.ToArray();
    }
    #endregion
}
