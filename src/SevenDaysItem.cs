/*
 * One day's slot in the seven-day reward list: loadData sets the day label and sprite, fills
 * reward icons, and picks a claimed, claimable or locked display. The receive button repeats the
 * same test before claiming through SevenDaysWrapper. Claimed state comes from
 * playerClub.sevenDayReward, the ids of claimed days; claimability comes from the highest of those
 * ids or from playerClub.sevenDay. After a successful claim a SevenDaysItemConfirm shows the
 * returned item group for this day.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SevenDaysItem : CCMaskBehaviour {

    [SerializeField]
    protected Text dayText_;

    [SerializeField]
    protected Image dayImg_;

    [SerializeField]
    protected Button receiveButton_;

    private int day_;

    [SerializeField]
    protected RectTransform itemGroupItem_;

    [SerializeField]
    private Sprite[] daySprite_;

    [SerializeField]
    protected GameObject hasReceive_;

    [SerializeField]
    protected GameObject tx_;

    /// <summary>
    /// Maps ids 1 to 8 to the word put into the localized day template; id 8 maps to thirty rather
    /// than eight, and any other id leaves the word empty.
    /// </summary>
    private string setDay(int id)
    {
        string day = "";
        if (id == 1)
        {
            day = "一";
        }
        else if (id == 2)
        {
            day = "二";
        }
        else if (id == 3)
        {
            day = "三";
        }
        else if (id == 4)
        {
            day = "四";
        }
        else if (id == 5)
        {
            day = "五";
        }
        else if (id == 6)
        {
            day = "六";
        }
        else if (id == 7)
        {
            day = "七";
        }
        else if (id == 8)
        {
            day = "三十";
        }
        return string.Format(l.localize("第{0}天"), day);
    }

    public void loadData(SevenDays sevenDay)
    {
        this.day_ = sevenDay.id;
        dayText_.text = setDay(day_);
        // day_ must lie between 1 and the length of daySprite_, or the index throws.
        dayImg_.sprite = daySprite_[day_ - 1];
        var groupItemLength = sevenDay.itemGroup.groupItems.Length;
        int groupItemNum = itemGroupItem_.childCount;
        // Icon slots past the group's item count are hidden.
        for (int i = 0; i < groupItemNum; i++)
        {
            var groupItem = itemGroupItem_.GetChild(i).GetComponent<SevenDaysItemGroupItem>();
            if (i < groupItemLength)
            {
                groupItem.loadData(sevenDay.itemGroup.groupItems[i]);
            }
            else
            {
                groupItem.gameObject.SetActive(false);
            }
        }

        // 判断是否已领取

        var rewards = GM.current.playerClub.sevenDayReward;
        var lastId = 0;
        var has = false;
        // Scans claimed ids, tracking the highest and stopping at a match. Example: rewards {1,2},
        // sevenDay 3, day 3: no match, lastId 2; 3 <= 2 fails but 3 >= 3 holds, so claimable. Day
        // 4 with the same data: 4 > 2 and 3 < 4, so locked.
        for (int ii = 0; ii < rewards.Length; ii++)
        {
            if (lastId < rewards[ii])
            {
                lastId = rewards[ii];
            }
            if (this.day_ == rewards[ii])
            {
                has = true;
                break;
            }
        }
        // tx_ marks a claimable day and hasReceive_ a claimed one; a locked day shows neither.
        if (has)
        {
            tx_.gameObject.SetActive(false);
            hasReceive_.SetActive(true);
        }
        else if (this.day_ <= lastId || GM.current.playerClub.sevenDay >= this.day_)
        {
            tx_.gameObject.SetActive(true);
            hasReceive_.SetActive(false);
        }
        else
        {
            tx_.gameObject.SetActive(false);
            hasReceive_.SetActive(false);
        }
    }
	
	void Start () {
        receiveButton_.onClick.AddListener(click);
	}

    void OnDestroy()
    {
        receiveButton_.onClick.RemoveListener(click);
    }
	
	void click()
    {
        StartCoroutine(onButtonClick());
    }

    // 礼物去领取
    protected System.Collections.IEnumerator onButtonClick()
    {
        // The same test as loadData, run again at click time so it reads the current playerClub
        // data.
        var rewards = GM.current.playerClub.sevenDayReward;
        var lastId = 0;
        var has = false;
        for (int i = 0; i < rewards.Length; i++)
        {
            if (lastId < rewards[i])
            {
                lastId = rewards[i];
            }
            if (this.day_ == rewards[i])
            {
                has = true;
                break;
            }
        }
        if (has)
        {
            CMM.current.ui.showSingletonMessage("已领取!", 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
        }
        else if (this.day_ > lastId && GM.current.playerClub.sevenDay < this.day_)
        {
            // Locked: the day is above every claimed id and above playerClub.sevenDay.
            CMM.current.ui.showSingletonMessage("未达到领取条件!", 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
        }
        else
        {
            CMM.current.playSoundEffect("Audio/hitButton");
            // 签到数据处理
            var sevenDayWrapper = new SevenDaysWrapper();
            // The server is asked to claim this slot's day number.
            sevenDayWrapper.rewardNum = this.day_;
            yield return StartCoroutine(sevenDayWrapper.sync());
            if (sevenDayWrapper.hasServerError)
            {
                // On a server error syncToMemory is skipped and no confirm popup opens.
                yield break;
            }
            sevenDayWrapper.syncToMemory();

            var sevenDayRewardConfirm = CMM.current.ui.show<SevenDaysItemConfirm>();
            sevenDayRewardConfirm.loadData(sevenDayWrapper.itemGroup, this.day_);
            sevenDayWrapper = null;
        }

    }
}
