/*
 * Drives the tab strip that switches between shop boards. Awake hides every button and highlight,
 * then shows only the tabs whose shop ids appear in the player club's shop list. A board calls
 * loadData to mark its own tab and set the scroll bar. A tab click highlights that tab, opens the
 * matching board and closes the current one. The scroll position is written back to the club on
 * destroy, so boards other than the golden-awards and normal boards reopen where the player left
 * them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ShopBtnPanel : MonoBehaviour
{
    [SerializeField] protected Button[] selectButton_;
    [SerializeField] protected Image[] select_;
    [SerializeField] protected Scrollbar scrollBar_;
    ShopBoardType shopBoardType_;//标记当前shop的Type

    private void Awake()
    {
        //初始化所有btn
        for (int i = 0, length = selectButton_.Length; i < length; i++)
        {
            //初始化select状态
            select_[i].enabled = false;

            // 设置点击的回调函数
            int index = i;
            selectButton_[i].onClick.AddListener(() =>
            {
                OnClick(index);
            });
            selectButton_[i].gameObject.SetActive(false);
        }

        //根据玩家的商店列表初始化商店显示
        if (GM.current.playerClub.shopList.Length != 0)
        {
            for (int j = 0, shopLength = GM.current.playerClub.shopList.Length; j < shopLength; j++)
            {
                // Shop ids are one-based, so id 1 shows button 0 and id 3 shows button 2.
                selectButton_[GM.current.playerClub.shopList[j] - 1].gameObject.SetActive(true);
            }
        }
    }

    public void loadData(ShopBoardType shopBoardType)
    {
        this.shopBoardType_ = shopBoardType;
        // The enum value minus one is the tab index throughout this class, so enum value 1 lights
        // highlight 0.
        select_[System.Convert.ToInt32(shopBoardType_) - 1].enabled = true;
        if (shopBoardType == ShopBoardType.ShopGoldenAwardsBoard)
        {
            scrollBar_.value = 1;
        }
        else if (shopBoardType == ShopBoardType.ShopNormalBoard)
        {
            scrollBar_.value = 0;
        }
        else
        {
            // Boards other than these two restore the position saved in OnDestroy.
            scrollBar_.value = GM.current.playerClub.shopBtnValue;
        }
    }

    public void OnClick(int index)
    {
        controlSelectShow(index);
    }

    private void controlSelectShow(int index)
    {
        //处理按钮高亮状态
        int length = select_.Length;
        for (int i = 0; i < length; i++)
        {
            select_[i].enabled = (i == index);
        }
        // Clicking the tab of the board already shown only updates the highlights and opens
        // nothing.
        if (index == System.Convert.ToInt32(shopBoardType_) - 1)
            return;
        //加载界面
        var type = (ShopBoardType)index + 1;
        if (type == ShopBoardType.ShopNormalBoard)
        {
            scrollBar_.value = 0;
        }
        // The board class is found by the enum member's name, so each member must match the name
        // of a board class.
        CMM.current.ui.show(Type.GetType(type.ToString()));
        UIExtend.CCClose(CMM.current.ui.GetComponentInChildren<ShopBoard>().transform, true);
    }

    private void OnDestroy()
    {
        if (GM.IsAlive && GM.current.playerClub != null)
        {
            // Saved only when GM is alive and a club is loaded.
            GM.current.playerClub.shopBtnValue = scrollBar_.value;
        }
    }
}
