/*
 * Fills one activity tab row with a title, an icon, a countdown subtitle and a red point for
 * unseen activities. loadData reads this account's saved activity records from disk to set the red
 * point, then compares the tab's start and end times with the club's server time. A click hides
 * the red point and hands the tab to the club to update the saved records. It then passes the
 * tab's memo to the enclosing ActivityBoard.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using System.Numerics;
using LitJson;
using UnityEngine.Rendering;
using Random = UnityEngine.Random;

public class ActivityItem : CCMaskBehaviour
{
    [SerializeField]
    protected Text titleText_;
    [SerializeField]
    protected Text subTitleText_;
    [SerializeField]
    protected Image image_;
    [SerializeField]
    protected Image redPoint_;
    [SerializeField]
    protected Button button_;
    [SerializeField]
    protected Image[] bgImages_;




    AsyncActivityShowTabs activityShowTab_;
    public void loadData(AsyncActivityShowTabs activityShowTab)
    {
        /*获取红点状态*/
        redPoint_.gameObject.SetActive(true);
        // The disk key joins the channel, area and account ids with underscores, so each account
        // keeps its own records; the club id is passed as well.
        AsyncActivityEndTime asyncActivityEndTime = DiskDataFactory.createFromDisk<AsyncActivityEndTime>(string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId), GM.current.playerClub.id);
        if(asyncActivityEndTime!=null)
        {
            // The red point starts on and is turned off only when a saved record with this tab's
            // id has flag 1; with no matching record it stays on.
            for (int i = 0; i < asyncActivityEndTime.activityEndTimes.Length; i++)
            {
                if (asyncActivityEndTime.activityEndTimes[i].id == activityShowTab.id)
                {
                    if (asyncActivityEndTime.activityEndTimes[i].flag == 1)
                    {
                        redPoint_.gameObject.SetActive(false);
                    }
                    else
                    {
                        redPoint_.gameObject.SetActive(true);
                    }
                }
            }
        }


        bgImages_[0].gameObject.SetActive(true);
        bgImages_[1].gameObject.SetActive(false);

        activityShowTab_ = activityShowTab;
        titleText_.text = activityShowTab.name;
        image_.sprite =  CMM.current.ui.createSprite<TaskDaily>(activityShowTab.resId);
        // Placeholder text that every branch below overwrites.
        subTitleText_.text = GM.current.playerClub.serverCurrentTime.ToString();

        // Convert.ToDateTime parses the strings with the current culture and throws if they are
        // not dates.
        var start = Convert.ToDateTime(activityShowTab.startTime);
        var end = Convert.ToDateTime(activityShowTab.endTime);
        var startTs = new System.TimeSpan(start.Ticks);
        var endTs = new System.TimeSpan(end.Ticks);
        var nowTs = new System.TimeSpan(GM.current.playerClub.serverCurrentTime.Ticks);

        // Not yet started counts down to the start; started but not ended counts down to the end;
        // anything else shows the ended text in red.
        if (DateTime.Compare(start, GM.current.playerClub.serverCurrentTime) > 0)
        {
            string activityBegin = null;
            // Duration keeps the gap positive. With 1 day 5 hours left the text shows 1 day; at 0
            // days it switches to whole hours, so 5 hours 40 minutes shows 5.
            var duraTs = startTs.Subtract(nowTs).Duration();
            activityBegin = duraTs.Days.ToString();
            subTitleText_.text = "<color=yellow>" + "还有" + activityBegin + "天" + "活动开始" + "</color>";
            if (duraTs.Days == 0)
            {
                activityBegin = duraTs.Hours.ToString();
                subTitleText_.text = "<color=yellow>" + "还有" + activityBegin + "小时" + "活动开始" + "</color>";
            }

        }
        else if (DateTime.Compare(end, GM.current.playerClub.serverCurrentTime) > 0)
        {
            string activityOver = null;
            var duraTs = endTs.Subtract(nowTs).Duration();
            activityOver = duraTs.Days.ToString();
            subTitleText_.text = "<color=green>" + "还有" + activityOver + "天" + "活动结束" + "</color>";
            if (duraTs.Days == 0)
            {
                activityOver = duraTs.Hours.ToString();
                subTitleText_.text = "<color=green>" + "还有" + activityOver + "小时" + "活动结束" + "</color>";
            }
        }

        else
        {
            subTitleText_.text = "<color=red>" + "活动已结束" + "</color>";
        }
        button_.onClick.AddListener(click);
    }

    protected void click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        redPoint_.gameObject.SetActive(false);
        // Updates the saved activity records that loadData reads for the red point.
        GM.current.playerClub.updateDiskActivityData(activityShowTab_);
        StartCoroutine(OnActivityItemClick());
    }

    protected IEnumerator OnActivityItemClick()
    {
        // Walks up the hierarchy to the board that hosts this item, which changes the memo text
        // and its height together.
        transform.CCFindInParents<ActivityBoard>().setContentMemo(activityShowTab_.memo);
        yield return new WaitForEndOfFrame();
    }
}
