/*
 * Shows the turntable win feed for one activity in two tabs, world and own club. loadData stores
 * the board, turntable type and activity id, then opens the club tab. Each tab click moves the
 * highlight, plays the click sound and starts a coroutine that fetches both feeds from the server.
 * That coroutine filters the chosen feed to the current activity, reverses it and gives it to a
 * recycling scroll list, which formats visible rows on demand. updateChatInfo reloads whichever
 * tab last loaded successfully.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UniLinq;
public class PRIVORATurntableChatBoard : MonoBehaviour {

    [SerializeField]
    protected Button AllButton_;
    [SerializeField]
    protected Button SelfButton_;
    [SerializeField]
    protected Transform selfContent_;
    [SerializeField]
    protected Transform allContent_;
    [SerializeField]
    protected GameObject allObject_;
    [SerializeField]
    protected GameObject selfObject_;
    [SerializeField]
    protected GameObject selfSelect_;
    [SerializeField]
    protected GameObject allSelect_;
    private PRIVORATurntableAwardInfo[] clubInfos_;
    private PRIVORATurntableAwardInfo[] worldInfos_;
    public PRIVORATurntableBoard turntableBoard_;
    protected PRIVORATrintableType type_;
    //当前选中的活动
    int activityId_;
    // Use this for initialization
    void Start () {
        AllButton_.onClick.AddListener(allBtnClick);
        SelfButton_.onClick.AddListener(selfBtnClick);
    }
	
    public void loadData(PRIVORATurntableBoard board, PRIVORATrintableType type, int activityId)
    {
        type_ = type;
        turntableBoard_ = board;
        activityId_ = activityId;
        // Opening the club tab also starts the first fetch, so nothing appears until loadData has
        // run.
        selfBtnClick();
    }
    
    IEnumerator IELoadData(bool isAll)
    {
        var requset = new PRIVORAGetTurntableChatInfo();
        requset.type = type_;
        yield return StartCoroutine(requset.sync());
        // On a server error the coroutine stops before touching the cached feeds, the content or
        // isAll_, so the previous list stays on screen.
        if (requset.hasServerError)
        {
            yield break;
        }
        requset.syncToMemory();
        clubInfos_ = requset.turnTableClubChatInfos;
        worldInfos_ = requset.turnTableWorldChatInfos;
        selfContent_.PRIVORARemoveAllChildren();
        isAll_ = isAll;
        if (isAll)
        {
            // Reverse flips the server order of the filtered entries, so server order A, B, C is
            // shown as C, B, A.
            loadItem(worldInfos_.Where(a => a.activityId == activityId_).Reverse().ToArray());
        }
        else
        {
            loadItem(clubInfos_.Where(a => a.activityId == activityId_).Reverse().ToArray());
        }
    }
    private bool isAll_;
    DFCUIWarpContent warpContent;
    PRIVORATurntableAwardInfo[] info_;
    //加载数据
    void loadItem(PRIVORATurntableAwardInfo[] info)
    {
        info_ = info;
        // The scroll component is the first DFCUIWarpContent found under this object. Init gets
        // only the row count, and each row is filled later through onInitializeItem.
        warpContent = transform.GetComponentInChildren<DFCUIWarpContent>();
        warpContent.onInitializeItem = onInitializeItem;
        warpContent.Init(info.Length);
    }
    void onInitializeItem(GameObject go, int dataIndex)
    {
        var chatBoardCell = go.transform.GetComponent<PRIVORATurntableChatBoardCell>();
        // The row names the winner and only the first item of the won group, resolved to a display
        // name by the player club.
        string mes =string.Format(DFCI.DFClocalize("<color=#ff7200>{0}</color>获得了{1}"), info_[dataIndex].name, DFCGM.current.PRIVORAPlayerClub.GetGroupItemName(info_[dataIndex].itemGroup.groupItems[0]));
        chatBoardCell.loadData(mes);
    }
    void allBtnClick()
    {
        selectImg(true);
        CMM.current.playSoundEffect("Audio/hitButton");
    }
    void selfBtnClick()
    {
        selectImg(false);
        CMM.current.playSoundEffect("Audio/hitButton");
    }
    void selectImg(bool isAll)
    {
        selfSelect_.gameObject.SetActive(!isAll);
        allSelect_.gameObject.SetActive(isAll);
        StartCoroutine(IELoadData(isAll));
    }
    public void updateChatInfo()
    {
        if (isAll_)
        {
            // Going through the click handler also replays the button sound on every refresh.
            allBtnClick();
        }
        else
        {
            selfBtnClick();
        }
    }
}
