/*
 * Runs an ads panel with a home-page button and two blue VIP buttons. Start wires their clicks and
 * subscribes to the club's "refreshBlueVipInfo" push. onDataChanged then swaps each VIP button's
 * sprite according to the player's membership flags. Every click plays the button sound, and the
 * home-page click also opens a fixed web page.
 */
using IFix.Core;
using UnityEngine;
using UnityEngine.UI;

public class DFCQQGameAds : PRIVORAMaskBehaviour
{
    [SerializeField]
    protected Button btnHomePage_;
    [SerializeField]
    protected Button btnBlueVip_;
    [SerializeField]
    protected Sprite[] btnBlueVipSprite_;
    [SerializeField]
    protected Button btnBlueVipYear_;
    [SerializeField]
    protected Sprite[] btnBlueVipYearSprite_;

    // Use this for initialization
    void Start()
    {        
        btnHomePage_.onClick.AddListener(OnHomePageClick);
        btnBlueVip_.onClick.AddListener(OnBlueVipClick);
        btnBlueVipYear_.onClick.AddListener(OnBlueVipYearClick);

        DFCGM.current.PRIVORAPlayerClub.addPushEventListener("refreshBlueVipInfo", onDataChanged);

        // Called once directly so the sprites match the current info before any push comes in.
        onDataChanged();
    }

    void onDataChanged()
    {
        // A flag equal to 1 picks sprite 1 and any other value picks sprite 0, so each sprite
        // array needs two entries. GetComponentInChildren also checks the button's own object.
        btnBlueVip_.GetComponentInChildren<Image>().sprite = DFCGM.current.PRIVORAPlayerClub.blueVipInfo.isBlueVip == 1 ? btnBlueVipSprite_[1] : btnBlueVipSprite_[0];
        btnBlueVipYear_.GetComponentInChildren<Image>().sprite = DFCGM.current.PRIVORAPlayerClub.blueVipInfo.isYearBlueVip == 1 ? btnBlueVipYearSprite_[1] : btnBlueVipYearSprite_[0];
    }

    void OnHomePageClick()
    {
        Application.OpenURL("http://gamevip.qq.com/?ADTAG=VIP.WEB.ZQMZD");
        CMM.current.playSoundEffect("Audio/hitButton");
    }

    void OnBlueVipClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
    }

    void OnBlueVipYearClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
    }

    private void OnDestroy()
    {
        if (DFCGM.IsAlive && DFCGM.current.PRIVORAPlayerClub != null)
        {
            DFCGM.current.PRIVORAPlayerClub.removePushEventListener("refreshBlueVipInfo");            
        }
    }
}
