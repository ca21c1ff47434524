/*
 * Fades a child Scrollbar out once its child ScrollRect stops scrolling, and fades it back in when
 * scrolling resumes. Start hooks OnScrollChange to the ScrollRect. OnScrollChange stamps
 * lastChangeTime_ and shows the bar. Update hides the bar once more than autoHideTime seconds pass
 * with no change, and isHide stops that hide from running again every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CCAutoHideScrollbar : MonoBehaviour
{
    const float autoHideTime = 1.5f;
    Scrollbar scrollbar_;
    ScrollRect scrollRect_;
    float lastChangeTime_;
    bool isHide;

    IEnumerator Start()
    {
        scrollRect_ = GetComponentInChildren<ScrollRect>();
        scrollbar_ = GetComponentInChildren<Scrollbar>();
        if (scrollRect_ == null || scrollbar_ == null)
            yield break;

        scrollRect_.onValueChanged.AddListener(OnScrollChange);

        HideScrollRect();

        lastChangeTime_ = Time.time;

        // A zero-length fade to 0, so the bar starts fully transparent.
        scrollbar_.transform.runAction(new CCFadeAllTo(0, 0));
        yield return new WaitForSeconds(1);
    }

    void OnEnable()
    {
        if (scrollbar_ != null)
        {
            HideScrollRect();
        }
    }

    void Update()
    {
        if (!isHide && Time.time - lastChangeTime_ > autoHideTime)
        {
            HideScrollRect();
        }
    }

    void OnScrollChange(Vector2 val)
    {
        // Scroll changes are ignored while the scrollbar object is inactive.
        if (!scrollbar_.gameObject.activeSelf)
            return;

        lastChangeTime_ = Time.time;
        ShowScrollRect();
    }

    void HideScrollRect()
    {
        isHide = true;
        if (scrollbar_ != null)
        {
            scrollbar_.transform.stopAllAction();
            scrollbar_.transform.runAction(new CCFadeAllTo(0, 0.5f));
        }
    }

    void ShowScrollRect()
    {
        isHide = false;
        // The fade-in starts only when no action is running, so repeated scroll events do not
        // stack fades.
        if(scrollbar_.transform.numberOfRunningActions()==0)
            scrollbar_.transform.runAction(new CCFadeAllTo(1, 0.3f));
    }
}
