/*
 * Shows the turntable reward feed in two tabs, club (self) and world (all). loadData stores the
 * board, the turntable type and the activity id, then opens the club tab. Each tab click
 * highlights its tab, plays a sound and starts IELoadData, which fetches both lists from the
 * server for type_, filters the chosen one by activityId_, reverses its order and hands it to the
 * UIWarpContent. The UIWarpContent calls onInitializeItem to format a line for each cell it shows.
 * updateChatInfo reloads whichever tab last loaded.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UniLinq;

public class TurntableChatBoard : MonoBehaviour
{
    #region UnityMethod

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

    private TurntableAwardInfo[] clubInfos_;
    private TurntableAwardInfo[] worldInfos_;
    public TurntableBoard turntableBoard_;
    protected TrintableType type_;
    private int activityId_;
    private bool isAll_;
    #endregion


    void Start()
    {
        AllButton_.onClick.AddListener(allBtnClick);
        SelfButton_.onClick.AddListener(selfBtnClick);

    }

    public void loadData(TurntableBoard board,TrintableType type,int activityId)
    {
        type_ = type;
        turntableBoard_ = board;
        activityId_ = activityId;
        selfBtnClick();
    }

    /// <summary>
    /// Both lists are always fetched, but only the one picked by isAll is shown. On a server error
    /// the coroutine stops before isAll_ changes, so updateChatInfo keeps reloading the last tab
    /// that loaded.
    /// </summary>
    private IEnumerator IELoadData(bool isAll)
    {
        var request = new GetTurntableChatInfo();
        request.type = type_;
        yield return StartCoroutine(request.sync());

        if (request.hasServerError)
        {
            yield break;
        }
        request.syncToMemory();
        clubInfos_ = request.turnTableClubChatInfos;
        worldInfos_ = request.turnTableWorldChatInfos;

        UIExtend.CCRemoveAllChildren(selfContent_);
        isAll_ = isAll;
        // Only entries of the current activity are kept, and the server order is reversed. An
        // empty result calls Init(0), so no rows are shown.
        if (isAll)
            loadItem(worldInfos_.Where(a=>a.activityId == activityId_).Reverse().ToArray());
        else
            loadItem(clubInfos_.Where(a=>a.activityId == activityId_).Reverse().ToArray());
    }

    private TurntableAwardInfo[] info_;
    private UIWarpContent warpContent;
    /// <summary>
    /// The UIWarpContent is looked up again on each call, and its callback is re-bound before Init.
    /// info_ must hold the new data before Init so that onInitializeItem reads the right array.
    /// </summary>
    private void loadItem(TurntableAwardInfo[] info)
    {
        info_ = info;
        warpContent = gameObject.transform.GetComponentInChildren<UIWarpContent>();
        warpContent.onInitializeItem = onInitializeItem;
        warpContent.Init(info.Length);
    }

    /// <summary>
    /// dataIndex indexes info_. Only the first item of each entry's item group is named in the
    /// line.
    /// </summary>
    void onInitializeItem(GameObject go, int dataIndex)
    {
        var cell = go.transform.GetComponent<TurntableChatBoardCell>();
        var mes = string.Format(l.localize("<color=#ff7200>{0}</color>获得了{1}"),
            info_[dataIndex].name,
            GM.current.playerClub.GetGroupItemName(info_[dataIndex].itemGroup.groupItems[0]));
        cell.loadData(mes);
    }
    private void allBtnClick()
    {
        selectImg(true);
        CMM.current.playSoundEffect("Audio/hitButton");
    }

    private void selfBtnClick()
    {
        selectImg(false);
        CMM.current.playSoundEffect("Audio/hitButton");
    }

    private void selectImg(bool isAll)
    {
        selfSelect_.gameObject.SetActive(!isAll);
        allSelect_.gameObject.SetActive(isAll);
        StartCoroutine(IELoadData(isAll));
    }

    /// <summary>
    /// Repeats the last tab's click, so the sound plays again and the data is fetched again.
    /// </summary>
    public void updateChatInfo()
    {
        if (isAll_)
            allBtnClick();
        else
            selfBtnClick();
    }
}
