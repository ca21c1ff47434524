/*
 * Acts as a category tab on the reward board. A click plays the click sound and tells the board to
 * show this tab's category. IsSelect turns the highlight on or off, and ShowRedPoint mirrors the
 * player club's red point flag for the board's type and this tab's category.
 */
using UnityEngine;
using UnityEngine.UI;

public class DFCQQGameSelectItem : MonoBehaviour, IDFCRedPoint
{
    [SerializeField]
    protected Image redImage;//红点
    [SerializeField]
    protected Button button_;//进入
    [SerializeField]
    protected Transform buttonSelected_;//选择物体
    /// <summary>
    /// Compared with the type passed to IsSelect, and used with the board's bigType to pick the red
    /// point key.
    /// </summary>
    [SerializeField]
    protected DFCQQGameSelectType smallType_;//[0/1/2][新手/进阶/每日]
    [SerializeField]
    protected DFCQQGameRewardBoard qqGameRewardBoard_;//奖励界面

    void Start()
    {
        button_.onClick.AddListener(OnButtonClick);
        // Runs once at start; ShowRedPoint is public, so the dot can be refreshed again later.
        ShowRedPoint();
    }

    private void OnButtonClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        qqGameRewardBoard_.Show(smallType_);
    }

    //适用QQ
    public void IsSelect(DFCQQGameSelectType smallType)
    {
        // The highlight is on only when the passed type equals this tab's own type, so every tab
        // given the same value lights up only if its type matches.
        bool select = smallType_ == smallType;
        buttonSelected_.gameObject.SetActive(select);
    }

    public void ShowRedPoint(bool fromServer = false)
    {
        bool isActive = false;
        // Any bigType other than QQHall reads the BlueVip flags.
        if (qqGameRewardBoard_.bigType == DFCQQGameRewardType.QQHall)
        {
            // A smallType_ outside the three cases leaves isActive false, which hides the dot.
            switch (smallType_)
            {
                case DFCQQGameSelectType.Novice:
                    isActive = DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.ActivityQQHallNovice);//根据小的类型，检查子项中是否有可领取的奖励
                    break;
                case DFCQQGameSelectType.Upgrade:
                    isActive = DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.ActivityQQHallUpgrade);
                    break;
                case DFCQQGameSelectType.EveryDay:
                    isActive = DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.ActivityQQHallEveryDay);
                    break;
            }
        }
        else
        {
            switch (smallType_)
            {
                case DFCQQGameSelectType.Novice:
                    isActive = DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.ActivityBlueVipNovice);
                    break;
                case DFCQQGameSelectType.Upgrade:
                    isActive = DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.ActivityBlueVipUpgrade);
                    break;
                case DFCQQGameSelectType.EveryDay:
                    isActive = DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.ActivityBlueVipEveryDay);
                    break;
            }
        }
        // activeSelf is checked so SetActive is called only when the dot's state must change.
        if (isActive)
        {
            if (!redImage.gameObject.activeSelf)
            {
                redImage.gameObject.SetActive(true);
            }
        }
        else
        {
            if (redImage.gameObject.activeSelf)
            {
                redImage.gameObject.SetActive(false);
            }
        }
    }
}
