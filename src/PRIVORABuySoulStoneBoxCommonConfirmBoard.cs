/*
 * Reward confirmation popup that lists the items of a group. loadData clears the content container
 * and creates one accessory per item, starting each accessory's coroutine without waiting for it,
 * while specialLoadData waits for each special accessory in turn. The confirm button, wired in
 * Awake, accepts one press per half second and runs OnConfirm. OnConfirm either loads the
 * community scene after a delay or closes the popup, first refreshing a turntable board if
 * SetTurntable was called. The scene flag and SetTurntable must be set before the click, and
 * SetTurntable changes the sound in Start only if it is called before Start runs.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System.Collections.Generic;

public class PRIVORABuySoulStoneBoxCommonConfirmBoard : PRIVORAMaskBehaviour
{

    [SerializeField]
    protected Button confirmButton_;
    [SerializeField]
    protected RectTransform accessoryContentTrans_;
    [SerializeField]
    protected Text releaseDoubleText_;
    protected PRIVORAItemGroup itemGroup_;
    private bool flagOfNeedLoadScene_ = false;

    /// <summary>
    /// Time of the last accepted press. With an accept at 3.0, a press at 3.3 is dropped and one at
    /// 3.6 runs.
    /// </summary>
    private float tempTime_ = 0;
    string audio_= "Audio/commonAward";
    private void Awake()
    {
        // The optional double-reward label stays hidden until showReleaseDoubleInfo runs.
        if (releaseDoubleText_!=null)
        {
            releaseDoubleText_.gameObject.SetActive(false);
        }
        confirmButton_.onClick.AddListener(confirmClick);
    }

    public virtual void Start()
    {
        CMM.current.playSoundEffect(audio_);
    }

    public virtual IEnumerator loadData(PRIVORAItemGroup itemGroup, PRIVORAItemGroupItem bastItem = null)
    {
        itemGroup_ = itemGroup;
        accessoryContentTrans_.PRIVORARemoveAllChildren();
        for (int i = 0, length = itemGroup.groupItems.Length; i < length; i++)
        {
            var item = itemGroup.groupItems[i];
            var accessory = CMM.current.ui.show<PRIVORABuySoulStoneBoxCommonConfirmAccessory>("Prefabs/UI/Active/", accessoryContentTrans_);
            // Not awaited, so all accessories load in parallel before the single end-of-frame
            // wait.
            StartCoroutine(accessory.loadData(item));
            if (bastItem != null)
            {
                // A slot counts as the best item only when id, type and number all match.
                accessory.setBastFx(itemGroup.groupItems[i].id == bastItem.id && itemGroup.groupItems[i].type == bastItem.type && itemGroup.groupItems[i].number == bastItem.number);
            }
        }

        yield return new WaitForEndOfFrame();
    }

    public IEnumerator specialLoadData(PRIVORAItemGroupItem[] groupItems)
    {
        accessoryContentTrans_.PRIVORARemoveAllChildren();
        for (int i = 0, length = groupItems.Length; i < length; i++)
        {
            var item = groupItems[i];
            var accessory = CMM.current.ui.show<PRIVORASpecialConfirmAccessory>("Prefabs/UI/Active/", accessoryContentTrans_);
            // Each special accessory finishes loading before the next one is created.
            yield return StartCoroutine(accessory.loadData(item));
        }
    }

    public void loadFlagOfNeedLoadScene(bool loadScene)
    {
        flagOfNeedLoadScene_ = loadScene;
    }
    protected void confirmClick()
    {
        if (Time.time - tempTime_ < 0.5f)
        {
            return;
        }
        tempTime_ = Time.time;
       
        StartCoroutine(OnConfirm());
    }

    protected virtual IEnumerator OnConfirm()
    {
        // The normal, non-turntable path gathers the distinct Card entities of the group and
        // closes the popup.
        if (itemGroup_!=null && !isturntable)
        {
            List<PRIVORACard> _cardlist = new List<PRIVORACard>();
            for (int i = 0, length = itemGroup_.groupItems.Length; i < length; i++)
            {
                var item = itemGroup_.groupItems[i];
                if (item.type== PRIVORAClassType.Card)
                {
                    var card = PRIVORAEntityFactory.create<PRIVORACard>(item.id);
                    if (!_cardlist.Contains(card))
                    {
                        _cardlist.Add(card);
                    }
                    
                }
            }
            var a = _cardlist.ToArray();

            UIDFCExtend.PRIVORAClose(transform, true);
        }

        yield return new WaitForEndOfFrame();
        if (flagOfNeedLoadScene_)
        {
            // When the flag is set, the lineup is reset after a 0.7-second delay, before the scene
            // load.
            yield return new WaitForSeconds(0.7f);
            DFCGM.current.PRIVORAPlayerClub.resetCardLineup();
            CMM.current.LoadSceneLevel(CMSceneLevel.PRIVORACommunity);
        }
        else
        {
            // The turntable board refreshes before the popup closes.
            if(isturntable &&turntableBoard_!=null)
            {
                turntableBoard_.OnUpdata();
            }
            
            UIDFCExtend.PRIVORAClose(transform, true);
        }
    }

    private PRIVORATurntableBoard turntableBoard_;
    private bool isturntable = false;
    public void SetTurntable(PRIVORATurntableBoard borad_, string audio)
    {
        isturntable = true;
        turntableBoard_ = borad_;
        // Replaces the default award sound.
        audio_ = audio;
    }

    public void showReleaseDoubleInfo(int count)
    {
        if (releaseDoubleText_ != null)
        {
            // The count fills the localized format string; nothing happens when the label is not
            // assigned.
            releaseDoubleText_.text =string.Format(DFCI.DFClocalize("解约球员获得{0}个万能碎片 暴击X2"),count);
            releaseDoubleText_.gameObject.SetActive(true);
        }
    }
}
