/*
 * Shows one club border choice with its sprite and name; the picker fills it through loadData and
 * sets boardParent. Clicking an unlocked border sends its id to the server. On success it tells
 * the ClubInfo under boardParent's parent to refresh and closes the picker. A locked border shows
 * its memo text instead.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ClubInfoBorderItem : CCMaskBehaviour
{
    [SerializeField] protected Image itemAvatar_;
    [SerializeField] protected Text nameText_;
    [SerializeField] protected Button chooseBorderButton_;
    [SerializeField] protected Image timeLimitImg_;

    private Border border_;
    private bool isUnlock_;
    public Transform boardParent;

    void Awake()
    {
        chooseBorderButton_.onClick.AddListener(click);
    }

    public void loadData(Border border, bool isUnlock)
    {
        border_ = border;
        isUnlock_ = isUnlock;
        itemAvatar_.sprite = CMM.current.ui.createSprite<Border>(border.resId);
        nameText_.text = border.name;
    }

    /// <summary>
    /// isUnlock_ is set only by loadData, so which branch runs depends on loadData having been
    /// called first.
    /// </summary>
    protected void click()
    {
        if (isUnlock_)
        {
            StartCoroutine(OnBorderItemClick());
        }
        else
        {
            CMM.current.ui.showSingletonMessage(l.localize(border_.memo), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
        }
    }

    protected IEnumerator OnBorderItemClick()
    {
        UIExtend.CCFindInParents<ClubInfoChooseBorder>(transform);
        
        var wrapper = new GetClubInfoBorderWrapper();
        wrapper.borderId = border_.id;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError) yield break;
        wrapper.syncToMemory();
        // This runs only after an error-free server reply, so the club view changes only once
        // memory holds the new border.
        boardParent.parent.GetComponentInChildren<ClubInfo>().changeBorder();
        UIExtend.CCClose(boardParent);

        yield return new WaitForEndOfFrame();
    }
}
