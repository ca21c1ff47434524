/*
 * Shows the lineup board's fetter bar and plays its unlock animation. UpdateFetter hides the group
 * when fetters are closed; otherwise it snapshots the previous per-fetter numbers, clears the live
 * dictionary, sorts the server fetters and restarts a coroutine that adds one item per frame and
 * records each number again. newActive compares a fetter's number with that snapshot to flag it.
 * unLock chains timed sequences on the lock, the open lock and the light, and the last one ends in
 * actionEnd, which advances the guide, recomputes the match attributes and rebuilds the bar.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORALineupFetterBoard : MonoBehaviour
{
    [SerializeField]
    protected GameObject fetterGroup_;

    [SerializeField]
    protected GameObject fetterSuo_;

    [SerializeField]
    protected RectTransform fetterTransform_;

    [SerializeField]
    protected Button btnFetterSuo_;

    [SerializeField]
    protected Image btnFetterImage_;

    [SerializeField]
    protected Image suo_;

    [SerializeField]
    protected Image suoOpen_;

    [SerializeField]
    protected Image light_;

    [SerializeField]
    protected Animator suoMove_;

    /// <summary>
    /// Maps fetter id to fetterNumber for the current build and is filled by reloadRoutine as items
    /// are created.
    /// </summary>
    private Dictionary<int, int> fetterOpenNumsDic;

    /// <summary>
    /// Holds a copy of fetterOpenNumsDic taken at each rebuild and is read only by newActive.
    /// </summary>
    private Dictionary<int, int> tempFetterOpenNums;

    private PRIVORALineupBoard privoraLineupBoard_;

    /// <summary>
    /// Keeps the running rebuild so that a newer UpdateFetter can stop it first.
    /// </summary>
    private IEnumerator reloadFetterIEnumerator_;

    private void Awake()
    {
		#region 改版操作新增方法
		if (IFix.WrappersManagerImpl.IsPatched(9973))
        {
            IFix.WrappersManagerImpl.GetPatch(9973).__Gen_Wrap_2(this);
            return;
        }
        #endregion

        fetterOpenNumsDic = new Dictionary<int, int>();
        tempFetterOpenNums = new Dictionary<int, int>();
    }

    private void Start()
    {
		#region 改版操作新增方法
		if (IFix.WrappersManagerImpl.IsPatched(9974))
        {
            IFix.WrappersManagerImpl.GetPatch(9974).__Gen_Wrap_2(this);
            return;
        }
        #endregion

        btnFetterSuo_.onClick.AddListener(OnSuoClick);
    }

    /// <summary>
    /// 打开羁绊
    ///     打开羁绊（开启游戏，点击球衣图标，切阵型，替换球员，穿球衣，脱球衣）
    ///     不打开（点击阵型图标，编辑球员）
    /// </summary>
    /// <param name="privoRaRandomAttrs"></param>
    public void UpdateFetter(PRIVORALineupBoard privoraLineupBoard, PRIVORARandomAttrs privoRaRandomAttrs)
    {
        if (IFix.WrappersManagerImpl.IsPatched(6300))
        {
            IFix.WrappersManagerImpl.GetPatch(6300).__Gen_Wrap_28(this, privoraLineupBoard, privoRaRandomAttrs);
            return;
        }

        privoraLineupBoard_ = privoraLineupBoard;
        // The lock overlay is always hidden here. When fetters are closed, the method returns
        // before the existing children are removed.
        fetterGroup_.SetActive(DFCGM.current.PRIVORAPlayerClub.fetterOpen);
        fetterSuo_.SetActive(false);
        if (!DFCGM.current.PRIVORAPlayerClub.fetterOpen)
        {
            return;
        }
        UIDFCExtend.PRIVORARemoveAllChildren(fetterTransform_);

        // With no server fetters the bar is left empty, and both dictionaries keep their earlier
        // contents for the next comparison.
        if (privoRaRandomAttrs == null || privoRaRandomAttrs.realFetterIds == null || privoRaRandomAttrs.realFetterIds.Length == 0)
        {
            return;
        }

        // The snapshot is taken before the clear because reloadRoutine refills fetterOpenNumsDic
        // while newActive still needs the previous values.
        tempFetterOpenNums.Clear();
        foreach (KeyValuePair<int, int> team in fetterOpenNumsDic)
        {
            tempFetterOpenNums.Add(team.Key, team.Value);
        }

        fetterOpenNumsDic.Clear();

        
        privoRaRandomAttrs.GetCompleteServerCardFetters();

        // Fetters are sorted by openFlag and then by fetterLength, both descending, so among equal
        // flags a fetter of length 4 comes before one of length 2.
        ServerCardFetter[] realFetterIds = privoRaRandomAttrs.realFetterIds
            .OrderByDescending(a => a.openFlag)
            .ThenByDescending(a => a.fetterLength)
            .ToArray();

        // Without stopping the old run, two coroutines would add items and dictionary keys at
        // once, and Add throws on a key the other run already added.
        if (reloadFetterIEnumerator_ != null) StopCoroutine(reloadFetterIEnumerator_);
        reloadFetterIEnumerator_ = reload(realFetterIds);
        StartCoroutine(reloadFetterIEnumerator_);
    }

    protected IEnumerator reload(ServerCardFetter[] realFetterIds)
    {
        #region 改版操作新增方法
        if (IFix.WrappersManagerImpl.IsPatched(6305))
            {
                return IFix.WrappersManagerImpl.GetPatch(6305).__Gen_Wrap_95(this, realFetterIds);
            }
        #endregion

        return reloadRoutine(realFetterIds);
    }

    private IEnumerator reloadRoutine(ServerCardFetter[] realFetterIds)
    {
        for (int i = 0, count = realFetterIds.Length; i < count; i++)
        {
            CMM.current.ui.show<PRIVORALineUpFetterItem>("Prefabs/UI/Lineup/", this.fetterTransform_).LoadData(realFetterIds[i], transform, DFCGM.current.PRIVORAPlayerClub.fetterOpen, newActive(realFetterIds[i]));
            // A fetterId that appears twice in realFetterIds makes Add throw, which ends the
            // coroutine at that item.
            fetterOpenNumsDic.Add(realFetterIds[i].fetterId, realFetterIds[i].fetterNumber);
            yield return new WaitForEndOfFrame();
        }
    }

    private bool newActive(ServerCardFetter serverCardFetter)
    {
        #region 改版操作新增方法
        if (IFix.WrappersManagerImpl.IsPatched(6309))
        {
            return IFix.WrappersManagerImpl.GetPatch(6309).__Gen_Wrap_30(this, serverCardFetter);
        }
        #endregion

        // This is true only when the fetter was in the previous build with a smaller number: 2
        // before and 3 now gives true, while a fetter that is new or unchanged gives false.
        return this.tempFetterOpenNums.ContainsKey(serverCardFetter.fetterId) && this.tempFetterOpenNums[serverCardFetter.fetterId] < serverCardFetter.fetterNumber;
    }

    public void unLock()
    {
		#region 羁绊解锁动效表现优化
		if (IFix.WrappersManagerImpl.IsPatched(9696))
        {
            IFix.WrappersManagerImpl.GetPatch(9696).__Gen_Wrap_2(this);
            return;
        }
        #endregion

		#region 羁绊解锁动效表现优化
		//动作序列
		CCDelayTime delayTime0 = new CCDelayTime(1f);
        // After 1 second the closed lock is swapped for the open lock.
        CCCallFunc call00 = new CCCallFunc(delegate ()
        {
            suo_.gameObject.SetActive(false);
            suoOpen_.gameObject.SetActive(true);
        });

        CCSequence action01 = new CCSequence(delayTime0, call00);
        suo_.transform.runAction(action01);

        // The open lock waits 0.5 seconds and fades. It then restores the button tint, shows the
        // light and hides itself.
        CCDelayTime delayTime10 = new CCDelayTime(0.5f);
        CCFadeAllTo CCFA10 = new CCFadeAllTo(0.0f, 0.5f);
        CCCallFunc call10 = new CCCallFunc(delegate ()
        {
            btnFetterImage_.color = Color.white;    //CCFA的作用会将组件颜色值置灰，将颜色值改为白色
            light_.gameObject.SetActive(true); //按钮转折后，同时显示动效
            suoOpen_.gameObject.SetActive(false);
        });

        CCSequence action10 = new CCSequence(delayTime10, CCFA10, call10);
        suoOpen_.transform.runAction(action10);

        CCDelayTime delayTime20 = new CCDelayTime(0.1f);
        CCScaleTo CCS20 = new CCScaleTo(1.4f, 0.5f);
        CCScaleTo CCS21 = new CCScaleTo(0f, 0.5f);
        CCCallFunc call20 = new CCCallFunc(delegate ()
        {
            actionEnd();
        });

        // The light scales to 1.4 and then to 0, and actionEnd runs only after both scales finish.
        CCSequence action20 = new CCSequence(CCS20, CCS21, call20);
        light_.transform.runAction(action20);
		#endregion
    }

    /// <summary>
    /// 解锁后一些逻辑
    /// </summary>
    private void actionEnd()
    {
		#region 改版操作新增方法
		if (IFix.WrappersManagerImpl.IsPatched(9700))
        {
            IFix.WrappersManagerImpl.GetPatch(9700).__Gen_Wrap_2(this);
            return;
        }
        #endregion

        // The guide step is closed and FetterGuideState is set before matchAttrs are recomputed
        // from the starting lineup and cards. The rebuild then compares the new numbers with the
        // bar built before the unlock.
        DFCGM.current.PRIVORAPlayerClub.closeGuide(PRIVORAGuideStateType.GuideFetter10407);
        DFCGM.current.PRIVORAPlayerClub.FetterGuideState = true;
        DFCGM.current.PRIVORAPlayerClub.matchAttrs = DFCGM.current.getPracticeFetters(DFCGM.current.PRIVORAPlayerClub.matchAttrs, DFCGM.current.PRIVORAPlayerClub.lineup.cardStartingIds, DFCGM.current.PRIVORAPlayerClub.cards, DFCGM.current.PRIVORAPlayerClub.fetterOpen);
        this.UpdateFetter(this.privoraLineupBoard_, DFCGM.current.PRIVORAPlayerClub.matchAttrs);

        // The fetter cards are refreshed only when a lineup board was passed to the last
        // UpdateFetter.
        if (this.privoraLineupBoard_ != null)
        {
            this.privoraLineupBoard_.UpdateFetterCards();
        }

        CMM.current.ui.show<PRIVORAGuideCommunitySpeak>("Prefabs/UI/Guide/").loadData(new int[] { 10408, 10409 });
    }

    private void OnSuoClick()
    {
		#region 改版操作新增方法
		if (IFix.WrappersManagerImpl.IsPatched(9975))
        {
            IFix.WrappersManagerImpl.GetPatch(9975).__Gen_Wrap_2(this);
            return;
        }
        #endregion

		#region 改版操作新增方法
		CMM.current.playSoundEffect("Audio/hitButton");
		// The club's fetterOpenName is inserted before the whole string is localized.
		string fetterOpenName = string.Format("联赛等级{0}开启羁绊", DFCGM.current.PRIVORAPlayerClub.fetterOpenName);
        #endregion

        CMM.current.ui.showSingletonMessage(l.localize(fetterOpenName), 1.5f);
    }
}
