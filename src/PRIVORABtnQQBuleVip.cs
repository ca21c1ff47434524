/*
 * A lobby button lights its red dot and shows its alert icon whenever any of the three blue VIP
 * activity red-point states is set. It re-checks when it is enabled or when ShowRedPoint is called
 * through IDFCRedPoint. Clicking opens the QQ game reward board on the blue VIP rewards, and
 * hovering shows a privileges tooltip.
 */
using IFix.Core;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PRIVORABtnQQBuleVip : PRIVORAButtonClickBehaviour, IDFCRedPoint, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField]
    private Image redImage;

    [SerializeField]
    private Text tip_;

    [SerializeField]
    private Image Icon_;

    [SerializeField]
    private Sprite[] IconSprite_;

    // Use this for initialization
    void OnEnable()
    {
        ShowRedPoint();
    }

    public void ShowRedPoint(bool fromServer = false)
    {
        // Novice, upgrade or every-day red point alone is enough. The fromServer argument is not
        // read.
        if (DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.ActivityBlueVipNovice) ||
            DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.ActivityBlueVipUpgrade) ||
            DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.ActivityBlueVipEveryDay))
        {
            // The activeSelf check skips SetActive when the dot is already in the wanted state.
            if (!redImage.gameObject.activeSelf)
            {
                redImage.gameObject.SetActive(true);
            }

            // Index 1 is the alert icon and index 0 the plain one, so IconSprite_ needs at least
            // two sprites.
            Icon_.sprite = IconSprite_[1];

            return;
        }

        if (redImage.gameObject.activeSelf)
        {
            redImage.gameObject.SetActive(false);
        }

        Icon_.sprite = IconSprite_[0];
    }

    protected override IEnumerator SyncClick()
    {
        // The board prefab is looked up under this folder path, and the reward type selects which
        // reward set it loads.
        CMM.current.ui.show<DFCQQGameRewardBoard>("Prefabs/UI/QQGame/").LoadData(DFCQQGameRewardType.BlueVip);
        yield return new WaitForEndOfFrame();
    }

    public void OnPointerEnter(PointerEventData data)
    {
        tip_.text = "<color=#FFA600>蓝钻用户享受以下特权：</color> \n1.蓝钻新手礼包\n2.蓝钻每日礼包\n3.蓝钻升级礼包";
        // The text's parent holds the tooltip frame, so the parent is what gets shown and hidden.
        tip_.transform.parent.gameObject.SetActive(true);
    }

    public void OnPointerExit(PointerEventData data)
    {
        tip_.text = "";
        tip_.transform.parent.gameObject.SetActive(false);
    }
}
