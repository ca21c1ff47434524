/*
 * Refreshes the player's activity tab list whenever the button is enabled, while a click only
 * shows a short localized notice. RefreshActivityShowIEnumerator waits for the ActivityShowWrapper
 * server sync and stops on a server error. Otherwise it stores the result and passes the tabs
 * through getActivityShowTabs, which fills each memo's bracketed placeholder with the matching
 * activity's progress or removes it. The rewritten tabs go to
 * GM.current.playerClub.asyncActivityShowTabs before compareAsyncActivityEndTime reads them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BtnActivity : CCButtonClickBehaviour
{
    [SerializeField]
    private Image redImage;

    protected override IEnumerator SyncClick()
    {
        // The message stays for 1.5 seconds, and the click makes no server call.
        CMM.current.ui.showSingletonMessage(l.localize("目前暂无新活动"), 1.5f);
        yield break;
    }

    void OnEnable()
    {
        StartCoroutine(RefreshActivityShowIEnumerator());
    }

    IEnumerator RefreshActivityShowIEnumerator()
    {
        ActivityShowWrapper activityShowWrapper = new ActivityShowWrapper();
        // The tab rewrite below reads the wrapper's arrays, so it waits for this sync to finish.
        yield return StartCoroutine(activityShowWrapper.sync());
        if (activityShowWrapper.hasServerError)
        {
            yield break;
        }
        activityShowWrapper.syncToMemory();
        GM.current.playerClub.asyncActivityShowTabs = getActivityShowTabs(activityShowWrapper);

        // Runs after the assignment above and is given that same array.
        GM.current.playerClub.compareAsyncActivityEndTime(GM.current.playerClub.asyncActivityShowTabs);

    }

    /// <summary>
    /// Placeholder example: memo "Win [ab12] times" gives index 4, rIndex 9 and findStr "[ab12]".
    /// Skipping the bracket plus two characters leaves findStr2 "12". An activity with activityId
    /// 12 and progress 3 turns the memo into "Win 3 times". With no such activity, or an empty
    /// activityList, the token is removed. A non-numeric inner part makes Convert.ToInt32 throw.
    /// </summary>
    AsyncActivityShowTabs[] getActivityShowTabs(ActivityShowWrapper activityShowWrapper)
    {
        AsyncActivityShowTabs[] asyncActivityShowTabs = activityShowWrapper.activityShowTabs;
        string leftStrChar = "[";
        string rightStrChar = "]";
        string findStr = string.Empty;
        string findStr2 = string.Empty;
        int resValue = -1;
        // Memo edits go into the wrapper's own tab array; each finished element is then copied
        // into this new array of equal length.
        AsyncActivityShowTabs[] asyncActivityShowTabs2 = new AsyncActivityShowTabs[activityShowWrapper.activityShowTabs.Length];
        for (int i = 0, len = activityShowWrapper.activityShowTabs.Length; i < len; i++)
        {
            int index = asyncActivityShowTabs[i].memo.IndexOf(leftStrChar);
            if (index >= 0)
            {
                int rIndex = asyncActivityShowTabs[i].memo.IndexOf(rightStrChar);
                findStr = asyncActivityShowTabs[i].memo.Substring(index, rIndex - index + 1);
                int index2 = index + 3;
                int rIndex2 = rIndex - 1;
                findStr2 = asyncActivityShowTabs[i].memo.Substring(index2, rIndex2 - index2 + 1);
                if (findStr2 != string.Empty)
                {
                    resValue = Convert.ToInt32(findStr2);
                }
            }
            if (activityShowWrapper.activityList.Length == 0)
            {
                if (findStr != string.Empty)
                {
                    activityShowWrapper.activityShowTabs[i].memo = activityShowWrapper.activityShowTabs[i].memo.Replace(findStr, "");
                }
            }
            else
            {
                for (int j = 0, len2 = activityShowWrapper.activityList.Length; j < len2; j++)
                {
                    if (activityShowWrapper.activityList[j].activityId == resValue)
                    {
                        string strNumber = activityShowWrapper.activityList[j].progress.ToString();
                        if(findStr != string.Empty)
                        activityShowWrapper.activityShowTabs[i].memo = activityShowWrapper.activityShowTabs[i].memo.Replace(findStr, strNumber);
                        // Resetting to -1 marks the placeholder as resolved, so the removal after
                        // the loop is skipped.
                        resValue = -1;
                    }
                    else if(findStr != string.Empty && resValue == -1)
                    {
                        activityShowWrapper.activityShowTabs[i].memo = activityShowWrapper.activityShowTabs[i].memo.Replace(findStr, "");//如果没符合条件，设置为空字符
                    }
                }
                if (findStr != string.Empty && resValue != -1)
                {
                    activityShowWrapper.activityShowTabs[i].memo = activityShowWrapper.activityShowTabs[i].memo.Replace(findStr, "");
                }
            }
            asyncActivityShowTabs2[i] = activityShowWrapper.activityShowTabs[i];
        }
        return asyncActivityShowTabs2;
    }

}
