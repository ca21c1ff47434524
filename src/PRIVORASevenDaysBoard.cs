/*
 * Shows the seven-day sign-in board. reload fills the child rows of contentTrans_ by index from
 * the PRIVORASevenDays table, and it runs again whenever the player club reports a data change.
 */
using UnityEngine;

public class PRIVORASevenDaysBoard : MonoBehaviour
{

    [SerializeField]
    protected RectTransform contentTrans_;
    void Start()
    {
        reload();

        DFCGM.current.PRIVORAPlayerClub.addEventListener(onDataChanged);
        this.transform.PRIVORAPlayUpAnimator();
    }

    void OnDestroy()
    {
        // Unsubscribes only while the game manager and club still exist, so tearing down the scene
        // does not touch a destroyed manager.
        if (DFCGM.IsAlive && DFCGM.current.PRIVORAPlayerClub != null)
        {
            DFCGM.current.PRIVORAPlayerClub.removeEventListener(onDataChanged);
        }
    }

    void onDataChanged()
    {
        // When the claimed-reward count equals the sevenDay count, the sign-in red point is
        // cleared and the parent board hides its red point.
        if (DFCGM.current.PRIVORAPlayerClub.sevenDayReward.Length == DFCGM.current.PRIVORAPlayerClub.sevenDay)
        {
            DFCGM.current.PRIVORAPlayerClub.ChangeRedPointState(PRIVORARedPointType.ActivitySevenDaySign);
            PRIVORAAllActivityBoard activityBoard = transform.CCFindInParents<PRIVORAAllActivityBoard>();
            if(activityBoard!=null)
            {
                activityBoard.ShowRedPoint(false);
            }
        }
        reload();
    }

    protected void reload()
    {
        PRIVORASevenDays[] sevenDays = PRIVORAEntityFactory.createBySource<PRIVORASevenDays>();
        for (int i = 0, iMax = sevenDays.Length; i < iMax; i++)
        {
            PRIVORASevenDays sevenDay = sevenDays[i];
            // Expects one child row under contentTrans_ for each table entry.
            PRIVORASevenDaysItem sevenDaysItem = contentTrans_.GetChild(i).GetComponent<PRIVORASevenDaysItem>();
            if (i < iMax)
            {
                sevenDaysItem.loadData(sevenDay);
            }
            else
            {
                sevenDaysItem.gameObject.SetActive(false);
            }
        }
    }
}
