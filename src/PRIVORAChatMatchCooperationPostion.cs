/*
 * Position-request panel. Start binds OK and cancel, fills one child tile per
 * PRIVORACardPostionList entry and sets the default level, and every later enable runs init to
 * reset the toggle, the level text and the picks. Tiles report picks through addItem and
 * removeItem, capped at three by isItemLenght. Confirm joins the picked position names into one
 * request, sends it on the DoubleRowTeam channel and closes the cooperation panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAChatMatchCooperationPostion : MonoBehaviour
{
    [SerializeField] protected Transform content;
    [SerializeField] protected PRIVORAToggleGroupController toggles_;
    [SerializeField] protected Button okButtons;
    [SerializeField] protected Button noBttons;
    [SerializeField] protected PRIVORAChatMatchCooperation chatMatchCooperation;

    /// <summary>
    /// OnEnable runs before Start on the first activation, so this flag skips init until Start has
    /// loaded the tiles.
    /// </summary>
    private bool isStart = true;
    string strLevel = "";
    List<PRIVORACardPostionList> selectItem = new List<PRIVORACardPostionList>();
    string strPos = "";

    private void OnEnable()
    {
        if (!isStart)
        {
            init();
        }
    }

    void Start()
    {
        okButtons.onClick.AddListener(confirClick);
        noBttons.onClick.AddListener(closeClick);
        toggles_.reFresh(0, 0);
        strLevel = "传说级";
        loadPosData();
        isStart = false;
    }

    /// <summary>
    /// Maps toggle index 0, 1 or 2 to the level label used in the request; any other index keeps
    /// the previous label.
    /// </summary>
    public void changeToggles()
    {
        if (toggles_.GetToggleIndex() == 0)
        {
            strLevel = "传说级";
        }
        else if (toggles_.GetToggleIndex() == 1)
        {
            strLevel = "世界级";
        }
        else if (toggles_.GetToggleIndex() == 2)
        {
            strLevel = "神级级";
        }
    }

    private void loadPosData()
    {
        PRIVORACardPostionList[] privoRaCardPostionList = PRIVORAEntityFactory.createBySource<PRIVORACardPostionList>();
        // Child i of content pairs with entry i, so content needs at least as many children as
        // there are entries; children lacking the tile component are hidden.
        for (int i = 0; i < privoRaCardPostionList.Length; i++)
        {
            PRIVORAChatMatchCooperationPosItem privoRaChatMatchCooperationPosItem = content.GetChild(i).GetComponent<PRIVORAChatMatchCooperationPosItem>();
            if (privoRaChatMatchCooperationPosItem != null)
            {
                privoRaChatMatchCooperationPosItem.loadData(privoRaCardPostionList[i], this);
            }
            else
            {
                content.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    private void init()
    {
        strLevel = "传说级";
        strPos = "";
        toggles_.reFresh(0, 0);
        selectItem.Clear();
        for (int i = 0; i < content.childCount; i++)
        {
            content.GetChild(i).GetComponent<PRIVORAChatMatchCooperationPosItem>().setSelectAvtive(false);
        }
    }

    public void addItem(PRIVORACardPostionList privoRaCardPostionList)
    {
        selectItem.Add(privoRaCardPostionList);
    }

    public void removeItem(PRIVORACardPostionList privoRaCardPostionList)
    {
        selectItem.Remove(privoRaCardPostionList);
    }

    public bool isItemLenght()
    {
        // Three picks make the selection full, so tiles refuse a fourth.
        return selectItem.Count >= 3;
    }

    private void confirClick()
    {
        if (selectItem.Count > 0)
        {
            // Joins the picked names with "、" and no separator after the last, so picks A and B
            // give "A、B".
            for (int i = 0; i < selectItem.Count; i++)
            {
                if (i == selectItem.Count - 1)
                {
                    strPos += selectItem[i].name;
                }
                else
                {
                    strPos += selectItem[i].name + "、";
                }
            }
            sendChat("我需要" + strLevel + "卡牌 " + strPos + "球员");
        }
        else
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("请选择卡牌位置"), 1.5f);
        }
    }

    private void sendChat(string content_)
    {
        DFCGM.current.chatManager.SendChatInfo(content_, PRIVORAChatChannel.DoubleRowTeam, PRIVORAChatType.Text);
        chatMatchCooperation.close();
    }


    private void closeClick()
    {
        // Cancel only hides the request panel and leaves the chat board open, unlike a send.
        chatMatchCooperation.setActive(false);
    }


}
