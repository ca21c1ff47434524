/*
 * Controls the city-match button: it shows lock, tint and animation from the player's club data
 * whenever it is enabled, and runs a click coroutine that either opens the city-match list or
 * refuses with a message. When CMM.current.getDebugState() is true, Awake, OnEnable and SyncClick
 * all take a separate path: review sprites, no lock or effects, and a click that asks the server
 * for the society id and opens the guild board instead. The normal click path checks queueing,
 * then the match sign, saves the city match, and may ask for confirmation if the guild war starts
 * soon.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORABtnCityMatch : PRIVORAButtonClickBehaviour {
    #region 自动化生成

    [SerializeField]
    protected Image bgImage;
    [SerializeField]
    protected Image bg2Image;
    [SerializeField]
    protected GameObject suo;
    #endregion

    public Animator animator;
    public GameObject effect;
    public Sprite iosReviewImg;

    protected override void Awake() {
        // The base Awake runs first so its setup is done before the sprites are swapped.
        base.Awake();
        // Both backgrounds get iosReviewImg, so the normal artwork is replaced for the whole
        // lifetime of this button.
        if (CMM.current.getDebugState()) {
            bgImage.sprite = iosReviewImg;
            bg2Image.sprite = iosReviewImg;
        }
    }

    private void OnEnable() {
        // OnEnable runs on every activation, so the lock is recomputed from current club data each
        // time the button is shown; only a sign of 1 unlocks it.
        if (DFCGM.current.PRIVORAPlayerClub.cityMatchSign == 1) {
            suo.SetActive(false);
            bgImage.color = Color.white;
        } else {
            suo.SetActive(true);
            bgImage.color = Color.grey;
        }

        if (DFCGM.current.checkCityMatchShow()) {
            animator.gameObject.SetActive(true);
        } else {
            animator.gameObject.SetActive(false);
        }

        //ios环境下无论服务器状态允许 都不显示
        if (CMM.current.getDebugState()) {
            suo.SetActive(false);
            bgImage.color = Color.white;
            animator.gameObject.SetActive(false);
            effect.SetActive(false);
        }
    }

    /// <summary>
    /// Each early yield break ends the click without opening any board; the queue check comes
    /// before the sign check, so a queued player sees that message first.
    /// </summary>
    protected override IEnumerator SyncClick() {
        CMM.current.playSoundEffect("Audio/hitButton");

        if (CMM.current.getDebugState()) {
            yield return StartCoroutine(SyncClickSocietyMatch());
            yield break;
        }

        if (DFCGM.current.PRIVORAPlayerClub.isQualifyWait){
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("已经在排位中"), 1.5f);
            yield break;
        }

        // Only a sign of 0 is refused here.
        if (DFCGM.current.PRIVORAPlayerClub.cityMatchSign == 0)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("城市邀请赛暂未开启"), 1.5f);
            yield break;
        }

        // Runs before the guild-war check, so it happens on both the confirm path and the direct
        // path.
        DFCGM.current.saveCityMatch();

        PRIVORAMatchItemInfo info = DFCGM.current.PRIVORAPlayerClub.GetMatchItemInfo((int)MatchType.CityMatch);
        if (info != null)
        {
            // The cast applies to TotalSeconds before the division, so 1799.9 seconds becomes 1799
            // and then 1799 / 60 = 29 whole minutes.
            int tempTimeInt = (int)(info.timer - DFCGM.current.PRIVORAPlayerClub.serverTime).TotalSeconds / 60;
            PRIVORAConstData constData = PRIVORAEntityFactory.create<PRIVORAConstData>(DenfaceType.Const);
            // The prompt appears only when the war is still ahead, fewer than
            // showSocietyMatchTipTime minutes away, and info.enterGame is 1.
            if (constData != null && tempTimeInt > 0 && tempTimeInt < constData.showSocietyMatchTipTime && info.enterGame == 1)
            {
                string tips = string.Format("目前距离公会战开始只剩下{0}分钟，您是否仍要参加城市邀请赛？", tempTimeInt);
                var bd=CMM.current.ui.showPRIVORAScale<PRIVORAConfirmBoard>("Prefabs/Common/", string.Format(l.localize(tips), 50), "");
                   
                // The list board opens only from this callback on this path; no other action is
                // attached to the board here.
                bd.OnConfirm = () =>
                {
                    CMM.current.uiStay.RemoveSomeChildrens();
                    CMM.current.ui.showPRIVORAScale<PRIVORACityMatchListBoard>("Prefabs/UI/CityMatch/");
                };
                yield return new WaitForEndOfFrame();
                yield break;
            }
            
        }

        // Reached when there is no match info or the tip conditions fail.
        CMM.current.uiStay.RemoveSomeChildrens();
        CMM.current.ui.showPRIVORAScale<PRIVORACityMatchListBoard>("Prefabs/UI/CityMatch/");
        yield return new WaitForEndOfFrame();

    }

    /// <summary>
    /// On a server error, nothing is shown. The societyId checks below read the club data after
    /// syncToMemory; -99 and -1 are handled as special values.
    /// </summary>
    protected IEnumerator SyncClickSocietyMatch() {
        var wrapper = new PRIVORAGetClubSocietyIdWrapper();
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
            yield break;

        wrapper.syncToMemory();


        if (DFCGM.current.PRIVORAPlayerClub.societyId == -99) {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("公会数据不对"), 1.5f);
            yield break;
        } else if (DFCGM.current.PRIVORAPlayerClub.societyId == -1) {
            // Unlike the -99 case, this branch does not break, so it still waits for the end of
            // the frame.
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("您需要先加入公会"), 1.5f);
        } else {
            CMM.current.ui.show<PRIVORAGuildInfoBoard>("Prefabs/UI/Guild/").Show(PRIVORAGuildGoto.GuildLeague);
        }

        yield return new WaitForEndOfFrame();
    }
}
