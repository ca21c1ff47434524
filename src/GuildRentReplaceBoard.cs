/*
 * Lists the player's rent cards so one can be swapped for the card lent under a guild lease. Load
 * clears old rows, scrolls to the top and hands the card count to a UIWarpContent, which calls
 * onInitializeItem to fill each row with its card plus the shared lease and guild board.
 */
using UnityEngine;
using UnityEngine.UI;

//公会租借替换列表
public class GuildRentReplaceBoard : MonoBehaviour
{
    [SerializeField] RectTransform contentTrans_;
    [SerializeField] Scrollbar scrollBar_;
    [SerializeField] Button closeButton_;
    GuildInfoBoard guildInfoBoard_;
    Card[] rentCards;
    SocietyLeaseInfo societyLeaseInfo_;
    UIWarpContent warpContent;
    private void Awake()
    {
        closeButton_.onClick.AddListener(OnCloseClick);
    }
    public void Load(SocietyLeaseInfo societyLeaseInfo, GuildInfoBoard guildInfoBoard)
    {
        guildInfoBoard_ = guildInfoBoard;
        societyLeaseInfo_ = societyLeaseInfo;
        contentTrans_.CCRemoveAllChildren();
        scrollBar_.value = 1;
        rentCards = GM.current.playerClub.rentCards;
        warpContent = gameObject.transform.GetComponentInChildren<UIWarpContent>();
        warpContent.onInitializeItem = new UIWarpContent.OnInitializeItem(onInitializeItem);
        warpContent.Init(rentCards.Length);
    }

    void onInitializeItem(GameObject go, int dataIndex)
    {
        // dataIndex indexes the rentCards array captured in Load, so that array is what the rows
        // show while the list is open.
        go.transform.GetComponent<GuildRentReplaceItem>().load(rentCards[dataIndex], societyLeaseInfo_, guildInfoBoard_);
    }

    void OnCloseClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        transform.CCClose(true);
    }
}
