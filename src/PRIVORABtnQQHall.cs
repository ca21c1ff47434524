/*
 * A lobby button lights its red dot when any of the three QQ hall activity red-point states is
 * set. It re-checks when it is enabled or when ShowRedPoint is called through IDFCRedPoint.
 * Clicking opens the QQ game reward board on the QQ hall rewards, and hovering shows a tooltip of
 * login privileges.
 */
using IFix.Core;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PRIVORABtnQQHall : PRIVORAButtonClickBehaviour, IDFCRedPoint, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField]
    private Image redImage;
    [SerializeField]
    private Text tip_;

    // Use this for initialization
    void OnEnable()
    {     
        ShowRedPoint();
    }

    public void ShowRedPoint(bool fromServer = false)
    {
        // Any one of the novice, upgrade or every-day states turns the dot on. Unlike the blue VIP
        // button, no icon changes here, and fromServer is ignored.
        if (DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.ActivityQQHallNovice) ||
            DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.ActivityQQHallUpgrade) ||
            DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.ActivityQQHallEveryDay))
        {
            if (!redImage.gameObject.activeSelf)
            {
                redImage.gameObject.SetActive(true);
            }

            return;
        }

        // The dot is cleared only when all three states are off.
        if (redImage.gameObject.activeSelf)
        {
            redImage.gameObject.SetActive(false);
        }      
    }

    protected override IEnumerator SyncClick()
    {
        CMM.current.ui.show<DFCQQGameRewardBoard>("Prefabs/UI/QQGame/").LoadData(DFCQQGameRewardType.QQHall);          
        yield return new WaitForEndOfFrame();
    }

    public void OnPointerEnter(PointerEventData data)
    {
        tip_.text = "<color=#FFA600>从QQ游戏大厅登录享受以下特权：</color> \n1.新手注册礼包\n2.每日活跃礼包\n3.游戏成长礼包";
        // The text's parent is the tooltip frame, so that parent is toggled and the text is
        // emptied on exit.
        tip_.transform.parent.gameObject.SetActive(true);
    }

    public void OnPointerExit(PointerEventData data)
    {
        tip_.text = "";
        tip_.transform.parent.gameObject.SetActive(false);
    }
}
