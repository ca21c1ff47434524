/*
 * Shows the world and union chat channels in a scrolling list and sends what the player types.
 * Awake wires the send and red-packet buttons and does an initial load, and Start subscribes to
 * two club push events that reload the list or refresh the input area. LoadData first refreshes
 * the input area through resetShowTip, then lets the base class load, then scrolls to the newest
 * message when a jump was requested or the list was already at the bottom. OnGetItemByIndex is the
 * list's item callback: it picks a self or other prefab per message and fills it through
 * PRIVORAChatBigSentence.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using SimpleJson;
using SuperScrollView;

public class PRIVORAChatBigPanel : PRIVORAChatBasePanel
{
    [SerializeField]
    protected Text showTip_;
    [SerializeField]
    protected Button buttonSend_;
    [SerializeField]
    protected InputField inputFieldText_;
    [SerializeField]
    protected Button btnRedPack_;
    [SerializeField]
    protected GameObject leftPart_;
    [SerializeField]
    protected GameObject rightPart_;
    [SerializeField]
    protected PRIVORAChatSwitch chatSwitch_;
    /// <summary>
    /// Set by OnEnable and toggle clicks and cleared by LoadData, so it forces exactly one scroll
    /// to the newest message after the panel opens or the channel changes.
    /// </summary>
    private bool jumpToLast = false;
    #region ui and show
    protected override void Awake()
    {
        base.Awake();
        buttonSend_.onClick.AddListener(OnInputEnd);
        btnRedPack_.onClick.AddListener(OnSendRedPacket);
        LoadData(true);
    }
    protected override void OnEnable()
    {
        if(chatSwitch_ != null)
        {
            chatSwitch_.hideBackward = true;
        }
        // Set before base.OnEnable so that the next LoadData jumps to the newest message.
        jumpToLast = true;
        base.OnEnable();
        UIDFCExtend.PRIVORAPlayLeftAnimatorNotFadeAll(leftPart_.transform);
        UIDFCExtend.PRIVORAPlayRightAnimatorNotFadeAll(rightPart_.transform);
    }
    protected override void OnDisable()
    {
        // Restores the switch's backward button that OnEnable hid while this panel is shown.
        if (chatSwitch_ != null)
        {
            chatSwitch_.hideBackward = false;
        }
    }
    protected override void Start()
    {
        base.Start();
        DFCGM.current.PRIVORAPlayerClub.addPushEventListener("updateBigChatInfo", onDataChanged);
        DFCGM.current.PRIVORAPlayerClub.addPushEventListener("notifyClubUpdateProhibitTime", onDataTipChanged);
    }

    protected override void OnDestroy()
    {
        buttonSend_.onClick.RemoveListener(OnInputEnd);
        btnRedPack_.onClick.RemoveListener(OnSendRedPacket);
        // The game manager may already be gone during teardown, so listeners are removed only
        // while it and the club still exist.
        if (DFCGM.IsAlive && DFCGM.current.PRIVORAPlayerClub != null)
        {
            DFCGM.current.PRIVORAPlayerClub.removePushEventListener("updateBigChatInfo");
            DFCGM.current.PRIVORAPlayerClub.removePushEventListener("notifyClubUpdateProhibitTime");
        }
    }
    private void onDataChanged()
    {
        LoadData();
    }
    private void onDataTipChanged()
    {
        resetShowTip(DFCGM.current.chatManager.chatChannel);
    }
    protected override void OnToggleClick(Toggle toggle, bool isOn)
    {
        jumpToLast = true;
        base.OnToggleClick(toggle, isOn);
    }
    public override void LoadData(bool Init = false)
    {
        resetShowTip(DFCGM.current.chatManager.chatChannel);
        base.LoadData(Init);
        // A vertical normalized position of 0 is the bottom of a Unity ScrollRect, so at 0.005 the
        // player is following the chat and new messages pull the view down, while at 0.4 the
        // player has scrolled up and the view stays put.
        if(jumpToLast || mLoopListView.ScrollRect.verticalNormalizedPosition <= 0.01f)
        {
            jumpToLast = false;
            mLoopListView.MovePanelToItemIndex(chatCount - 1, 0);
        }
        lastchatCount = chatCount;
    }
    #endregion
    protected override LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
    {
        // Indices outside the loaded list produce no item.
        if (index < 0 || index >= chatCount)
        {
            return null;
        }
        PRIVORAChatData data = chatData_.ChatList[index];
        if (data == null)
        {
            return null;
        }
        LoopListViewItem2 item = null;
        //is self sentence  
        if (data.chatClubMsg.areaId == DFCGM.current.PRIVORAPlayerClub.getAreaId() && data.chatClubMsg.clubId == DFCGM.current.PRIVORAPlayerClub.id)
        {
            item = listView.NewListViewItem("PRIVORAChatBigSentenceSelf");
        }
        else
        {
            item = listView.NewListViewItem("PRIVORAChatBigSentence");
        }
        PRIVORAChatBigSentence itemScript = item.GetComponent<PRIVORAChatBigSentence>();
        // List items are pooled and reused, so Init runs once per created item while LoadData runs
        // on every reuse.
        if (item.IsInitHandlerCalled == false)
        {
            item.IsInitHandlerCalled = true;
            itemScript.Init();
        }
        itemScript.LoadData(data, index);
        return item;
    }
    /// <summary>
    /// Builds a blocking message for the channel; an empty string means sending is allowed. World
    /// needs the level check and union needs membership, and the mute check runs only once that
    /// first check passes. Other channels never block, and the red-packet button shows only for
    /// union members on the union channel.
    /// </summary>
    void resetShowTip(PRIVORAChatChannel chatChannel)
    {
        string str = "";
        switch (chatChannel)
        {
            case PRIVORAChatChannel.World:
                if (!DFCGM.current.PRIVORAPlayerClub.IsMatchLevel())
                {
                    str = "需要达到20级才可在世界频道发言！";
                }
                else if (DFCGM.current.PRIVORAPlayerClub.IsFobidenTalk())
                {
                    str = string.Format("你已被禁言至{0}", DFCGM.current.PRIVORAPlayerClub.prohibitTalkStr);
                }
                break;
            case PRIVORAChatChannel.Union:
                if (!DFCGM.current.PRIVORAPlayerClub.IsJoinUnion())
                {
                    str = "需要先加入公会！";
                    // This warning sound plays on every refresh while the player has no union,
                    // including refreshes caused by push events.
                    CMM.current.playSoundEffect("Audio/waringEffect");
                }
                else if (DFCGM.current.PRIVORAPlayerClub.IsFobidenTalk())
                {
                    str = string.Format("你已被禁言至{0}", DFCGM.current.PRIVORAPlayerClub.prohibitTalkStr);
                }
                break;
            default:
                break;
        }

        bool empty = String.IsNullOrEmpty(str);
        buttonSend_.gameObject.SetActive(empty);
        inputFieldText_.gameObject.SetActive(empty);
        showTip_.gameObject.SetActive(!empty);
        if (!empty)
        {
            showTip_.text = string.Format(l.localize(str));
        }
        btnRedPack_.gameObject.SetActive(DFCGM.current.PRIVORAPlayerClub.IsJoinUnion() && chatChannel == PRIVORAChatChannel.Union);
    }
    public void OnEnterClick()
    {
        // Only reacts if Return went down on the same frame this is called.
        if (Input.GetKeyDown(KeyCode.Return))
        {
            OnInputEnd();
        }
    }
    public void OnInputEnd()
    {
        // The text is trimmed and the box cleared before validation, so whitespace-only input is
        // also wiped and reported as empty.
        string strText = inputFieldText_.text.Trim();
        inputFieldText_.text = "";
        bool bGM = false;
        if (strText.Length > 0)
        {
            CMM.current.playSoundEffect("Audio/hitButton");
            // The second test is the lowercase "gm ", so "GM " and "gm " are commands while "Gm "
            // is sent as chat. Removing three characters turns "GM additem 5" into "additem 5",
            // and commands from players who are not GMs are dropped without a message.
            if (strText.StartsWith("GM ") || strText.StartsWith("GM ".ToLower()))
            {
                bGM = true;
                strText = strText.Remove(0, 3);
            }
            if (bGM)
            {
                if (DFCGM.current.PRIVORAPlayerClub.isGM())
                {
                    DFCGM.current.chatManager.SendGMCommed(strText);
                }
            }
            else
            {
                addChatInfos(strText);
            }
        }
        else
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("输入的信息不能为空"), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
        }
    }
    private void addChatInfos(string content)
    {
        DFCGM.current.chatManager.SendChatInfo(content, DFCGM.current.chatManager.chatChannel);
    }

    private void OnSendRedPacket()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // Privilege ids below 3 open the send board; any other value opens the record board under
        // this panel's parent.
        if(DFCGM.current.PRIVORAPlayerClub.societyPrivilegeId < 3)
            CMM.current.ui.show<PRIVORASendRedPacketBoard>("Prefabs/UI/RedPacket/");
        else
            CMM.current.ui.show<PRIVORARedPacketRecordBoard>("Prefabs/UI/RedPacket/",transform.parent);
    }
}
