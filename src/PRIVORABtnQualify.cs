/*
 * A button that opens the double-row match board for qualifying. When the debug state is off,
 * Awake swaps both background sprites to iosReviewImg and resizes the two rect transforms. On
 * click, SyncClick sends players who have not passed guide 300 straight to the board, and refuses
 * if a qualifying wait is already under way. Otherwise it syncs the qualifying state from the
 * server and stores it. If the society match starts soon and the player has entered it, a confirm
 * board asks first and opens the match board only on confirm.
 */
using System.Collections;
using System.Collections.Generic;

using SimpleJson;

using LitJson;

using DG.Tweening;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PRIVORABtnQualify : PRIVORAButtonClickBehaviour
{
    [SerializeField]
    protected Image bgImage;
    [SerializeField]
    protected Image bg2Image;
    public Sprite iosReviewImg;
    public RectTransform rectTransform;
    public RectTransform rectTransformShenHe;
    

    protected override void Awake()
    {
        base.Awake();
        if (CMM.current.getDebugState() == false)
        {
            bgImage.sprite = iosReviewImg;
            bg2Image.sprite = iosReviewImg;
            rectTransform.sizeDelta = new Vector2(408, 204);
            rectTransform.localPosition = new Vector3(131, 42, 0);
            rectTransformShenHe.sizeDelta = new Vector2(408, 204);
        }
    }

    protected override IEnumerator SyncClick()
    {
        if (DFCGM.current.PRIVORAPlayerClub.passGuide(300) == false)
        {
            CMM.current.uiStay.RemoveSomeChildrens();
            CMM.current.ui.show<PRIVORAAllMatchBoard>("Prefabs/UI/DoubleRow/");
            yield break;
        }
        CMM.current.playSoundEffect("Audio/hitButton");
        
        if (DFCGM.current.PRIVORAPlayerClub.isQualifyWait)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("已经在排位中"), 1.5f);
            yield break;
        }

        PRIVORADetQualifyState _PRIVORADetQualifyState = new PRIVORADetQualifyState();
        yield return StartCoroutine(_PRIVORADetQualifyState.sync());
        // A server error ends the click without opening the board.
        if (_PRIVORADetQualifyState.hasServerError) yield break;
        
        _PRIVORADetQualifyState.syncToMemory();
        
        //检查公会战是否快开始了，如果快开始，弹窗询问下玩家要不要参加排位
        PRIVORAMatchItemInfo _PRIVORAMatchItemInfo = DFCGM.current.PRIVORAPlayerClub.GetMatchItemInfo((int)PRIVORAMacthHotsType.Society);
        if (_PRIVORAMatchItemInfo != null)
        {
            // The cast applies to TotalSeconds before the division, so 150.7 seconds left gives
            // 150 / 60 = 2 minutes.
            int _matchLeftMinute = (int)(_PRIVORAMatchItemInfo.timer - DFCGM.current.PRIVORAPlayerClub.serverTime).TotalSeconds / 60;
            PRIVORAConstData _PRIVORAConstData = PRIVORAEntityFactory.create<PRIVORAConstData>(1);
            // Both limits are exclusive, so the prompt is skipped for a match already started (0
            // or fewer minutes) or one at least showSocietyMatchTipTime minutes away.
            if (_PRIVORAConstData != null && _matchLeftMinute > 0 && _matchLeftMinute < _PRIVORAConstData.showSocietyMatchTipTime && _PRIVORAMatchItemInfo.enterGame == 1)
            {
                //显示选择弹窗
                string content = string.Format("目前距离公会战开始只剩下{0}分钟，您是否仍要参加排位赛？", _matchLeftMinute);
                CMM.current.ui.showPRIVORAScale<PRIVORAConfirmBoard>("Prefabs/Common/", string.Format(l.localize(content), 50), "").OnConfirm = () =>
                {
                    CMM.current.uiStay.RemoveSomeChildrens();
                    CMM.current.ui.show<PRIVORAAllMatchBoard>("Prefabs/UI/DoubleRow/");
                };
                yield return new WaitForEndOfFrame();
                yield break;
            }
        }
        
        CMM.current.uiStay.RemoveSomeChildrens();
        CMM.current.ui.show<PRIVORAAllMatchBoard>("Prefabs/UI/DoubleRow/");
        yield return new WaitForEndOfFrame();
    }
}
