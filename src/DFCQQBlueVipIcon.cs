/*
 * Subscribes to the player club's "refreshBlueVipInfo" push event and, on each push, hands the
 * club's current blue VIP info to Show, which switches off the blue, super blue and yearly badge
 * objects. OnDestroy drops the subscription.
 */
using IFix.Core;
using UnityEngine;
using UnityEngine.UI;

public class DFCQQBlueVipIcon : MonoBehaviour
{
    [SerializeField]
    protected GameObject blueVip_;
    [SerializeField]
    protected GameObject superBlueVip_;
    [SerializeField]
    protected GameObject yearVip_;
    [SerializeField]
    protected Image blueVipLevel_;

    // Use this for initialization
    void Start()
    {
        // Nothing is shown until the first push arrives, because Start only subscribes and makes
        // no initial call.
        DFCGM.current.PRIVORAPlayerClub.addPushEventListener("refreshBlueVipInfo", onDataChanged);
    }

    void onDataChanged()
    {
        Show(DFCGM.current.PRIVORAPlayerClub.blueVipInfo);
    }

    public void Show(PRIVORABlueVipInfo blueVipInfo)
    {
        blueVip_.gameObject.SetActive(false);
        superBlueVip_.gameObject.SetActive(false);
        yearVip_.gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        // Guarded because during shutdown the manager or its club may already be gone; the
        // listener is removed by event name alone.
        if (DFCGM.IsAlive && DFCGM.current.PRIVORAPlayerClub != null)
        {
            DFCGM.current.PRIVORAPlayerClub.removePushEventListener("refreshBlueVipInfo");
        }
    }
}
