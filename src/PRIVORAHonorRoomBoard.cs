/*
 * Shows the honor room board: four rows of trophies for one club, a total trophy count, and a
 * claim-all button that appears only for the player's own club. onLoad picks the own-club route or
 * the other-club route; both coroutines fetch, sort by honorRoomTabs.order, split the trophies
 * into levels 1 to 4, and fill the rows. getAll claims every pending reward, shows the items
 * received, and then calls onLoad again to redraw.
 */
using System.Collections;
using UnityEngine;
using UniLinq;
using UnityEngine.UI;
public class PRIVORAHonorRoomBoard : PRIVORAMaskBehaviour
{
    [SerializeField]
    Text countText_;
    [SerializeField]
    RectTransform conter_;
    [SerializeField]
    protected Button getAllButton_;
    [SerializeField]
    ScrollRect anotherScrollRect;
    [SerializeField]
    protected Button backButton_;
    [SerializeField]
    protected Button otherButton_;
    [SerializeField]
    protected GameObject leftImageButtons_;
    int clubId;
    /// <summary>
    /// Kept between loads, so a response with no honorRoom array redraws the previous data.
    /// </summary>
    PRIVORAAsyncHonorRoom[] honorRooms;
    /// <summary>
    /// Once set to true this stays set until getAll clears it; the load paths never reset it to
    /// false.
    /// </summary>
    bool haveNewCup_;
    void Start()
    {
        getAllButton_.onClick.AddListener(getAllButton_Click);
        backButton_.onClick.AddListener(backButton_Click);
        otherButton_.onClick.AddListener(otherButton__Click);
        // Stays hidden until a load works out whether there is anything to claim.
        getAllButton_.gameObject.SetActive(false);
    }
    public void onLoad(int id)
    {
        clubId = id;
        if(clubId == DFCGM.current.PRIVORAPlayerClub.id)//本人荣誉
        {
            StartCoroutine(show());
            return; 
        }
        StartCoroutine(OtherShow());
    }
    IEnumerator show()
    {
        DFCgetHonorRoomWrapper wrapper = new DFCgetHonorRoomWrapper();
        wrapper.clubId = DFCGM.current.PRIVORAPlayerClub.id;
        yield return StartCoroutine(wrapper.sync());
        // On a server error the old rows and count stay on screen unchanged.
        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();
        int count = 0;
        UIDFCExtend.PRIVORARemoveAllChildren(conter_);
        if (wrapper.honorRoom != null)
        {
            honorRooms = wrapper.honorRoom.OrderBy(a => a.honorRoomTabs.order).ToArray();
        }
        PRIVORAAsyncHonorRoom[] temphonorRoom = null;
        // A trophy is claimable when honorNumber exceeds honorReceive; for example, 3 won with 1
        // received leaves 2 to claim, which shows the button.
        for(int i=0;honorRooms != null && i<honorRooms.Length;i++)//成就奖杯增加了可以领取红点提示
        {
            if(honorRooms[i].honorNumber - honorRooms[i].honorReceive > 0)
            {
                haveNewCup_ = true;
                break;
            }
        }
        // The rows cover levels 1 to 4 only, so trophies with any other level are not shown. Each
        // row gets its trophies already sorted by order, or null if no data was ever loaded.
        for (int i = 0; i < 4; i++)
        {
            int temp = i + 1;
            PRIVORAHonorRoomItem board = CMM.current.ui.show<PRIVORAHonorRoomItem>("Prefabs/UI/HonorRoom/",conter_);
            if (honorRooms != null)
            {
                temphonorRoom = honorRooms.Where(a => a.honorRoomTabs.level == temp).ToArray();
            }
            board.onLoad(temp, temphonorRoom, clubId == DFCGM.current.PRIVORAPlayerClub.id, anotherScrollRect);
            // Rows are created one per frame.
            yield return new WaitForEndOfFrame();
        }
        // The claim-all button needs both the player's own club and at least one claimable trophy.
        getAllButton_.gameObject.SetActive(clubId == DFCGM.current.PRIVORAPlayerClub.id && haveNewCup_);
        // count is how many trophies the club has won, the four rows' counts together.
        if (honorRooms != null)
        {
            // For example, honorNumber values of 2 and 5 give a count of 7.
            count = honorRooms.Sum(a => a.honorNumber);
        }
        countText_.text = count.ToString();
    }
    void backButton_Click()
    {
        UIDFCExtend.PRIVORAClose(transform, true);    
    }
    void getAllButton_Click()
    {
        if (haveNewCup_)
        {
            StartCoroutine(getAll());
        }
        else
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("未获得新奖杯"),1.5f);
        }       
    }
    void otherButton__Click()
    {
        // This always uses the other-club route for the current clubId, even when that id is the
        // player's own.
        StartCoroutine(OtherShow());
    }
    IEnumerator OtherShow()
    {
        DFCgetOtherHonorRoomWrapper wrapper = new DFCgetOtherHonorRoomWrapper();
        wrapper.otherClubId = clubId;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();
        int count = 0;
        UIDFCExtend.PRIVORARemoveAllChildren(conter_);
        if (wrapper.honorRoom != null)
        {
            honorRooms = wrapper.honorRoom.OrderBy(a => a.honorRoomTabs.order).ToArray();
        }
        PRIVORAAsyncHonorRoom[] temphonorRoom = null;
        // Same claimable check and row build as show, but using the other-club response.
        for (int i = 0; honorRooms != null && i < honorRooms.Length; i++)//成就奖杯增加了可以领取红点提示
        {
            if (honorRooms[i].honorNumber - honorRooms[i].honorReceive > 0)
            {
                haveNewCup_ = true;
                break;
            }
        }
        for (int i = 0; i < 4; i++)
        {
            int temp = i + 1;
            PRIVORAHonorRoomItem board = CMM.current.ui.show<PRIVORAHonorRoomItem>("Prefabs/UI/HonorRoom/", conter_);
            if (honorRooms != null)
            {
                temphonorRoom = honorRooms.Where(a => a.honorRoomTabs.level == temp).ToArray();
            }
            board.onLoad(temp, temphonorRoom, clubId == DFCGM.current.PRIVORAPlayerClub.id, anotherScrollRect);
            yield return new WaitForEndOfFrame();
        }
        getAllButton_.gameObject.SetActive(clubId == DFCGM.current.PRIVORAPlayerClub.id && haveNewCup_);
        if (honorRooms != null)
        {
            count = honorRooms.Sum(a => a.honorNumber);
        }
        countText_.text = count.ToString();
    }
    IEnumerator getAll()
    {
        DFCgetAllHonorRoomRewardWrapper wrapper = new DFCgetAllHonorRoomRewardWrapper();
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();
        PRIVORACommonConfirmBoard board = CMM.current.ui.showPRIVORAScale<PRIVORACommonConfirmBoard>("Prefabs/Common/");
        StartCoroutine(board.loadData(wrapper.itemGroupStr));
        // The flag is cleared before reloading, so the button hides unless the fresh data still
        // has claimable trophies; onLoad(clubId) reruns the matching route to refresh the rows and
        // the count.
        haveNewCup_ = false;
        onLoad(clubId);
    }
}
