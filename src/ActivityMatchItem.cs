/*
 * Shows one activity match entry with its icon and name, and chooses its button handler from
 * challengeNumber. A value of zero or more routes clicks to the right-day path, and a negative
 * value routes them to the plain path. Both handlers play the same sound and start a virtual
 * coroutine that only waits for the end of the frame unless a subclass overrides it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ActivityMatchItem : CCMaskBehaviour {

    [SerializeField]
    protected Image icon_;
    [SerializeField]
    protected Text text_;
    [SerializeField]
    protected Button matchItemButton_;
    [SerializeField]
    protected Image textBgImage_;

    public void loadData(ActivityMatchBigData activityMatchBigData, SmallMatchData[] smallMatchDatas, ClassType matchAvatarClassType)
    {
        icon_.sprite = CMM.current.ui.createSprite(matchAvatarClassType, activityMatchBigData.resId);
        text_.text = activityMatchBigData.name;
        getGreyIcon();
        if(activityMatchBigData.challengeNumber >= 0)
            matchItemButton_.onClick.AddListener(clickOnRightDay);
        else
            matchItemButton_.onClick.AddListener(click);
    }

    protected void click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(OnMatchItemClick());
    }

    protected virtual IEnumerator OnMatchItemClick()
    {
        yield return new WaitForEndOfFrame();
    }

    protected void clickOnRightDay()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(OnMatchItemRightDayClick());
    }

    protected virtual IEnumerator OnMatchItemRightDayClick()
    {
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Empty hook, called during loadData after the icon and name are set and before any listener
    /// is attached.
    /// </summary>
    protected virtual void getGreyIcon()
    {
    }
}
