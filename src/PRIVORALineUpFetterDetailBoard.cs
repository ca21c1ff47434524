/*
 * Shows a popup for one card fetter: its name, a memo built from the server fetter's length, and
 * the cards in the fetter. LoadData sets the text, clears the list and starts a coroutine that
 * adds one card item per frame, strongest first. In practice matches, a select button sends the
 * fetter's card ids back to the enclosing lineup board. During the fetter guide, Start opens the
 * next guide step and blinks an effect before closing that step.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using DG.Tweening;

public class PRIVORALineUpFetterDetailBoard : PRIVORAMaskBehaviour
{
    [SerializeField]
    protected Text name_;

    [SerializeField]
    protected Text desc_;

    [SerializeField]
    protected RectTransform contentTrans_;

    [SerializeField]
    protected Button btnSelect_;

    [SerializeField]
    protected Image FX_;

    private PRIVORACardFetter privoRaCardFetter_;

    private void Start()
    {
		#region 改版操作新增方法
		if (IFix.WrappersManagerImpl.IsPatched(9976))
        {
            IFix.WrappersManagerImpl.GetPatch(9976).__Gen_Wrap_2(this);
            return;
        }
        #endregion

        // The button is visible only in practice matches, but its listener is attached either way.
        btnSelect_.gameObject.SetActive(DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.Practice);
        btnSelect_.onClick.AddListener(OnSelectClick);

        #region 册封引导打开羁绊详情弹框，需要点击按钮特效
        // This runs only in the fetter guide match type, after step 10411 is passed and while
        // 10412 is not.
        if (DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.FetterGuide && DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.GuideFetter10411) && !DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.GuideFetter10412))
        {
            CMM.current.ui.show<PRIVORAGuideFetter10412>("Prefabs/Common/");

            FX_.gameObject.SetActive(true);

            // Six fades alternate between 0 and 1 to blink the effect three times. Step 10412 is
            // closed only after the whole sequence ends.
            CCFadeAllTo CCFA00 = new CCFadeAllTo(0.0f, 0.5f);
            CCFadeAllTo CCFA01 = new CCFadeAllTo(1.0f, 0.5f);
            CCFadeAllTo CCFA10 = new CCFadeAllTo(0.0f, 0.5f);
            CCFadeAllTo CCFA11 = new CCFadeAllTo(1.0f, 0.5f);
            CCFadeAllTo CCFA20 = new CCFadeAllTo(0.0f, 0.5f);
            CCFadeAllTo CCFA21 = new CCFadeAllTo(1.0f, 0.5f);

            CCCallFunc call10 = new CCCallFunc(delegate ()
            {
                DFCGM.current.PRIVORAPlayerClub.closeGuide(PRIVORAGuideStateType.GuideFetter10412);
            });

            CCSequence action10 = new CCSequence(CCFA00, CCFA01, CCFA10, CCFA11, CCFA20, CCFA21, call10);
            FX_.transform.runAction(action10);
        }
        #endregion
    }

    public void LoadData(PRIVORACardFetter privoRaCardFetter, ServerCardFetter serverCardFetter)
    {
        #region 改版操作新增方法
        if (IFix.WrappersManagerImpl.IsPatched(9326))
        {
            IFix.WrappersManagerImpl.GetPatch(9326).__Gen_Wrap_28(this, privoRaCardFetter, serverCardFetter);
            return;
        }
        #endregion

        // The fetter is kept for OnSelectClick, so LoadData must run before the button can do
        // anything useful.
        privoRaCardFetter_ = privoRaCardFetter;
        name_.text = privoRaCardFetter.name;
        desc_.text = privoRaCardFetter.cardfetterMemo(serverCardFetter.fetterLength);

        // Old card items are removed before the coroutine adds new ones.
        UIDFCExtend.PRIVORARemoveAllChildren(this.contentTrans_);

        StartCoroutine(IELoadData(privoRaCardFetter, serverCardFetter));
    }

    private IEnumerator IELoadData(PRIVORACardFetter privoRaCardFetter, ServerCardFetter serverCardFetter)
    {
        #region 改版操作新增方法
        if (IFix.WrappersManagerImpl.IsPatched(9327))
        {
            return IFix.WrappersManagerImpl.GetPatch(9327).__Gen_Wrap_93(this, privoRaCardFetter, serverCardFetter);
        }
        #endregion

        // Without a patch, the work is done by LoadDataRoutine, whose enumerator is returned to
        // StartCoroutine.
        return LoadDataRoutine(privoRaCardFetter, serverCardFetter);
    }

    private IEnumerator LoadDataRoutine(PRIVORACardFetter privoRaCardFetter, ServerCardFetter serverCardFetter)
    {
        PRIVORACard[] cards = DFCGM.current.PRIVORAPlayerClub.getCards(privoRaCardFetter.cardIdGroup);

        // With no matching cards the list stays empty.
        if (cards == null || cards.Length == 0)
        {
            yield break;
        }

        // Cards are listed by FIFAAbility, highest first; abilities 80, 92 and 85 show as 92, 85,
        // 80.
        PRIVORACard[] newCards = cards.OrderByDescending(a => a.FIFAAbility).ToArray();

        for (int i = 0, count = newCards.Length; i < count; i++)
        {
            if (newCards[i] == null)
            {
                continue;
            }
            PRIVORACardAllItem item = CMM.current.ui.show<PRIVORACardAllItem>("Prefabs/UI/CardAll/", contentTrans_);
            item.loadData(newCards[i]);
            // Ownership comes from the server fetter. The banned state is applied only when the
            // club has a banned list; otherwise items keep their default.
            item.Owned(serverCardFetter.isOwned(newCards[i].id));
            if (DFCGM.current.PRIVORAPlayerClub.bannedCardIds != null)
            {
                item.Reset(DFCGM.current.PRIVORAPlayerClub.bannedCardIds.Contains(newCards[i].id));
            }
            item.parentBoard_ = this.gameObject;

            // Each item is created on its own frame instead of building the whole list in one.
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// 更换球员
    /// </summary>
    protected void OnSelectClick()
    {
		#region 改版操作新增方法
		if (IFix.WrappersManagerImpl.IsPatched(9977))
        {
            IFix.WrappersManagerImpl.GetPatch(9977).__Gen_Wrap_2(this);
            return;
        }
        #endregion

        // The click searches the parents for the lineup board and does nothing if this popup has
        // no such parent.
        PRIVORALineupBoard privoraLineupBoard_ = UIDFCExtend.PRIVORAFindInParents<PRIVORALineupBoard>(this);
        if (privoraLineupBoard_ != null)
        {
            privoraLineupBoard_.reloadFetterCard(privoRaCardFetter_.cardIdGroup);
        }
    }
}
