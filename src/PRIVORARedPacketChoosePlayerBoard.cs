/*
 * Member picker used before sending a red packet. LoadData sorts members by level, highest first,
 * and builds one row per frame in a coroutine. Only members below the weekly cap are added to the
 * select-all lists. The select-all toggle rebuilds selectClubIDs, and each row adds or removes its
 * own ID. Confirm requires at least one ID, stores the list on the player club and asks a sibling
 * send board to refresh its count.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using SimpleJson;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UniLinq;

/// <summary>
/// 发送红包确认面板
/// </summary>
public class PRIVORARedPacketChoosePlayerBoard : PRIVORAMaskBehaviour {
    [SerializeField]
    protected Button closeButton_;
    [SerializeField]
    protected Button btnConfirm_;
    [SerializeField]
    protected Toggle togAllSelect_;
    [SerializeField]
    protected RectTransform contentTrans_;
    [HideInInspector]
    public List<int> selectClubIDs;             //发送红包会员ID列表

    private List<int> allClubIDs;               //全部会员ID
    private List<PRIVORARedPacketChoosePlayerItem> redPacketChoosePlayerItems;


    private void Awake()
    {
        closeButton_.onClick.AddListener(OnCloseClick);
        btnConfirm_.onClick.AddListener(OnConfirmClick);
        togAllSelect_.onValueChanged.AddListener(onDataChanged);

        allClubIDs = new List<int>();
        selectClubIDs = new List<int>();
        redPacketChoosePlayerItems = new List<PRIVORARedPacketChoosePlayerItem>();
    }

    public void LoadData(PRIVORASocietyClub[] sClubs, int maxWeekDiamond)
    {
        StartCoroutine(IELoadData(sClubs, maxWeekDiamond));
    }

    private IEnumerator IELoadData(PRIVORASocietyClub[] sClubs, int maxWeekDiamond)
    {

        PRIVORASocietyClub[] sClubArray = sClubs.OrderByDescending(a => a.level).ToArray();

        // Rows and ID lists are cleared first so that loading again does not duplicate them.
        contentTrans_.PRIVORARemoveAllChildren();
        allClubIDs.Clear();
        redPacketChoosePlayerItems.Clear();

        for (int i = 0, count = sClubArray.Length; i < count; i++)
        {
            PRIVORASocietyClub sClub = sClubArray[i];
            PRIVORARedPacketChoosePlayerItem item = CMM.current.ui.show<PRIVORARedPacketChoosePlayerItem>("Prefabs/UI/RedPacket/", contentTrans_) as PRIVORARedPacketChoosePlayerItem;
            // A member at or over the cap still gets a row but is left out of select-all. With a
            // cap of 100, a member at 100 is shown but not bulk-selected.
            if (sClub.weekDiamond < maxWeekDiamond)
            {
                allClubIDs.Add(sClub.id);
                redPacketChoosePlayerItems.Add(item);
            }
            item.loadData(sClub, maxWeekDiamond);
            // Yielding after each row spreads the building over frames.
            yield return null;
        }
    }

    public void onDataChanged(bool changed)
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // The list is rebuilt from scratch. Rows switched on by select-all skip their own add, so
        // IDs are not duplicated. Rows switched off call Remove on an already-empty list, which
        // does nothing.
        selectClubIDs.Clear();
        ChangeAllItemState(changed);
        if (changed)
        {
            selectClubIDs.AddRange(allClubIDs);
        }
    }

    public void ChangeAllItemState(bool isSelect)
    {
        int count = redPacketChoosePlayerItems.Count;
        for (int i = 0;i < count;i++)
        {
            redPacketChoosePlayerItems[i].changeTogState(isSelect);
        }
    }

    private void OnCloseClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        transform.PRIVORAClose();
    }

    protected void OnConfirmClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        if (selectClubIDs.Count==0)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("请选择会员！"), 1.5f);
        }
        else
        {
            // The same List instance is handed over, so later edits to selectClubIDs are seen
            // through the player club.
            DFCGM.current.PRIVORAPlayerClub.selectSendClubIDs = selectClubIDs;
            // The count is refreshed only if a send board is found under the parent.
            PRIVORASendRedPacketBoard SendRedPacketBoard = transform.parent.GetComponentInChildren<PRIVORASendRedPacketBoard>();
            if (SendRedPacketBoard != null)
            {
                SendRedPacketBoard.RefreshCount();
            }

            transform.PRIVORAClose();
        }
    }
}
