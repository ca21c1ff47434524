/*
 * One city entry in a city-match list. It shows the city icons, the sign-up cost, the first-place
 * reward and a "best" marker. Clicking the entry opens the sign-up board with the same info and
 * data.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORACityMatchItem : MonoBehaviour
{
    [SerializeField]
    protected Image bg_;
    [SerializeField]
    protected Image name_;
    //报名花费.
    [SerializeField]
    protected PRIVORADisplayItem signUp_;
    //第一名奖励
    [SerializeField]
    protected PRIVORADisplayItem firstReward_;

    [SerializeField]
    protected Button btnItem_;

    [SerializeField]
    protected GameObject best_;
    PRIVORACityMatchTypeInfo privoRaCityMatchInfo_;

    private PRIVORACityMatchData privoRaCityMatchData_;

    private void Start()
    {
        btnItem_.onClick.AddListener(OnItemClick);
    }
    /// <summary>
    /// Icons are set only when data is non-null, but the cost and reward always come from info.
    /// </summary>
    public void LoadData(PRIVORACityMatchTypeInfo privoRaCityMatchInfo, PRIVORACityMatchData privoRaCityMatchData, PRIVORAItem item, bool haveTicket =false)
    {
        privoRaCityMatchInfo_ = privoRaCityMatchInfo;
        privoRaCityMatchData_ = privoRaCityMatchData;
        if (privoRaCityMatchData_ != null)
        {
            name_.sprite = CMM.current.ui.createSprite<PRIVORACityIcons>(privoRaCityMatchData_.nameResId);
            bg_.sprite = CMM.current.ui.createSprite<PRIVORACityIcons>(privoRaCityMatchData_.iconResId);
        }

        signUp_.loadData(privoRaCityMatchInfo.signItem.firstGroupItem);
        signUp_.Changecount();

        firstReward_.loadData(privoRaCityMatchInfo.reward1.firstGroupItem);
        firstReward_.Changecount();
        firstReward_.ChangeIcon();
        // With a ticket, best shows when the item matches specialItem's id and its count is
        // positive. Otherwise it shows when diamond is within [min, max). Example: min 1000, max
        // 5000 shows it for 4999 and hides it for 5000.
        if (haveTicket)
        {
            best_.SetActive(item.id == privoRaCityMatchInfo_.specialItem.firstGroupItem.id && item.number > 0);
        }
        else
        {
            if (privoRaCityMatchData_ != null && DFCGM.current.PRIVORAPlayerClub.diamond < privoRaCityMatchData_.max && DFCGM.current.PRIVORAPlayerClub.diamond >= privoRaCityMatchData_.min)
            {
                best_.SetActive(true);
            }
            else
            {
                best_.SetActive(false);
            }
        }
        
    }

    void OnItemClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // Passes the stored info and data; data is null if LoadData received null.
        CMM.current.ui.showPRIVORAScale<PRIVORACityMatchSignBoard>("Prefabs/UI/CityMatch/").LoadData(privoRaCityMatchInfo_, privoRaCityMatchData_);
    }
}
