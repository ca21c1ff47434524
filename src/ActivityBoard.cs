/*
 * Shows a list of activity tabs and a memo text area sized to fit its text. On start it builds one
 * ActivityItem per tab from the player club's current tabs. After the frame ends it subscribes to
 * the club's change event, which rebuilds the list from the last tabs it stored, and OnDestroy
 * removes that subscription. Items call setContentMemo when clicked to swap the memo text, and
 * both paths size the text box with the same line-and-column rule.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using LitJson;
using UnityEngine.Rendering;
using Random = UnityEngine.Random;

public class ActivityBoard : CCMaskBehaviour
{
    [SerializeField]
    protected RectTransform contentTrans_;
    [SerializeField]
    protected Text contentText_;
    [SerializeField]
    protected LayoutElement layoutElement_;

    AsyncActivityShowTabs[] activityShowTabs_;

    AsyncActivityEndTime asyncActivityEndTime_;

    ActivityShowWrapper activityShowWrapper = new ActivityShowWrapper();

    IEnumerator Start()
    {
        // The first build starts before the yield so it is not delayed, while the change listener
        // is only added after the end of the frame.
        StartCoroutine(reload(GM.current.playerClub.asyncActivityShowTabs));
        yield return new WaitForEndOfFrame();
        GM.current.playerClub.addEventListener(onDataChanged);
    }

    void OnDestroy()
    {
        if (GM.IsAlive && GM.current.playerClub != null)
        {
            GM.current.playerClub.removeEventListener(onDataChanged);
        }
    }

    void onDataChanged()
    {
        reload();
    }

    /// <summary>
    /// Rebuilds from the array kept by the last successful reload, not from the club's current
    /// tabs.
    /// </summary>
    [IFix.Core.IDTag(1)] protected void reload()
    {
        StartCoroutine(reload(activityShowTabs_));
    }

    [IFix.Core.IDTag(0)] protected IEnumerator reload(AsyncActivityShowTabs[] activityShowTabs)
    {
        // A null or empty array leaves the previous items, memo text and stored array untouched.
        if (activityShowTabs == null || activityShowTabs.Length == 0)
        {
            yield break;
        }
        
        activityShowTabs_ = activityShowTabs;
        contentTrans_.CCRemoveAllChildren();

        for (int i = 0, count = activityShowTabs.Length; i < count; i++)
        {
            AsyncActivityShowTabs activityShowTab = activityShowTabs[i];
            CMM.current.ui.show<ActivityItem>(contentTrans_).loadData(activityShowTab);
        }

        // The first tab's memo fills the text only when it is empty, so a memo chosen by clicking
        // an item survives a rebuild; the height below is still taken from the first tab's memo.
        if (contentText_.text == "")
        {
            contentText_.text = activityShowTabs[0].memo;
        }
       
        // Height assumes col characters per line at line units each: a 65-character memo gives (65
        // / 30 + 1) * 40 = 120, and the text is centred half that depth below its anchor.
        layoutElement_.preferredHeight = (activityShowTabs[0].memo.Length / col + 1) * line;
        contentText_.rectTransform.sizeDelta = new Vector2(rectTransformWidth, layoutElement_.preferredHeight);
        contentText_.rectTransform.localPosition = new Vector3(rectTransform_X, -layoutElement_.preferredHeight/2, 0);
    }

    public void setContentMemo(string memo)
    {
        contentText_.text = memo;
        layoutElement_.preferredHeight = (memo.Length / col + 1) * line;
        contentText_.rectTransform.sizeDelta = new Vector2(rectTransformWidth, layoutElement_.preferredHeight);
        contentText_.rectTransform.localPosition = new Vector3(rectTransform_X, -layoutElement_.preferredHeight / 2, 0);
    }
   

    /// <summary>
    /// Sizing constants shared by reload and setContentMemo.
    /// </summary>
    int line = 40;
    int col = 30;

    int rectTransformWidth = 600;
    int rectTransform_X = 318;
}
