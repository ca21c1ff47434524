/*
 * On each "refreshBlueVipInfo" push from the player club, Show receives the club's blue VIP info
 * and hides the QQ hall and blue VIP button objects. OnDestroy unsubscribes.
 */
using IFix.Core;
using UnityEngine;

public class DFCQQGame : MonoBehaviour
{
    [SerializeField]
    protected GameObject btnQQHall_;
    [SerializeField]
    protected GameObject btnQQBuleVip_;

    // Use this for initialization
    void Start()
    {
        // There is no initial call, so both buttons keep their prefab state until the first push.
        DFCGM.current.PRIVORAPlayerClub.addPushEventListener("refreshBlueVipInfo", onDataChanged);
    }

    void onDataChanged()
    {
        Show(DFCGM.current.PRIVORAPlayerClub.blueVipInfo);
    }

    public void Show(PRIVORABlueVipInfo blueVipInfo)
    {
        btnQQHall_.gameObject.SetActive(false);
        btnQQBuleVip_.gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        if (DFCGM.IsAlive && DFCGM.current.PRIVORAPlayerClub != null)
        {
            DFCGM.current.PRIVORAPlayerClub.removePushEventListener("refreshBlueVipInfo");
        }
    }
}
