/*
 * Fills a card info board with the card's captain skill and its list of skills. loadData stores
 * the card, sets the captain skill text and icon, shows or hides that section, and then calls
 * refreshUI to push data into each skill slot. Each child of skillItemContent_ is one slot, and
 * slot i reads the card field "skillId" followed by i+1. The coroutines wait until the player's
 * club exists before they refresh. refreshUI reads card_, so loadData has to run before anything
 * that refreshes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORABallerSkillBoard : PRIVORABalerInfoBoardBase
{
    [SerializeField]
    public RectTransform skillItemContent_       = null;           // 技能itemParent

    [SerializeField]
    protected Text          captainSkill_        = null;           // 队长技能
    [SerializeField]
    private Image             captionImage       = null;

    [SerializeField]
    private Image             cuble_             = null;
    [SerializeField]
    protected RectTransform captainSkillParent_  = null;             //  背景节点
    private PRIVORACard         card_ = null;                           // 卡片信息
    private float           elpaseTime_;                            // 总技能时间
    private bool isEXE = false;

    IEnumerator Start()
    {
        while (DFCGM.current.PRIVORAPlayerClub == null)
        {
            yield return new WaitForEndOfFrame();
        }
    }

    public override void loadData(PRIVORACard card)
    {
        card_ = card;   // 卡片信息

        // A captainSkill of 0 means the card has no captain skill, so the whole section is hidden.
        if (card_.captainSkill != 0)
        {
            PRIVORACaptainSkill cs = PRIVORAEntityFactory.create<PRIVORACaptainSkill>(card_.captainSkill);
            captainSkill_.text = cs.memo;

            int countryId = 0;
            // The skill type picks the icon source. Type 1 reuses the cuble_ sprite, type 2 goes
            // through the country entity, and types 3 and 4 use the card's compose image. Any
            // other type leaves the previous sprite in place.
            if (cs.type == 1)
            {
                captionImage.sprite = cuble_.sprite;
            }
            else if (cs.type == 2)
            {
                // cs.resId points to a country entity, and that entity's own resId selects the
                // sprite.
                countryId = (PRIVORAEntityFactory.create<PRIVORACardCountry>(cs.resId)).resId;
                captionImage.sprite = CMM.current.ui.createSprite(PRIVORAClassType.CardCountry, countryId);
            }
            else if (cs.type == 3)
            {
                captionImage.sprite = CMM.current.ui.createSprite<PRIVORAComposeImage>(card_.composeId);
            }
            else if (cs.type == 4)
            {
                captionImage.sprite = CMM.current.ui.createSprite<PRIVORAComposeImage>(card_.composeId);
            }
            captainSkillParent_.gameObject.SetActive(true);
        }
        else
        {
            captainSkillParent_.gameObject.SetActive(false);
        }

        refreshUI();
    }

    private void reload()
    {
        StartCoroutine(sreload());
    }

    IEnumerator sreload()
    {
        // The check runs once per frame, at the end of the frame, until the club data is loaded.
        while (DFCGM.current.PRIVORAPlayerClub == null)
        {
            yield return new WaitForEndOfFrame();
        }

        elpaseTime_ = 0;
        refreshUI();

        int skillChildCount = skillItemContent_.childCount;
        for (int i = 0; i < skillChildCount; i++)
        {
        }

        isEXE = false;
    }

    public void refreshHeadUI()
    {
    }

    private void refreshUI()
    {
        int skillChildCount = skillItemContent_.childCount;
        // With three slot children, this reads skillId1, skillId2 and skillId3 into slots 0, 1 and
        // 2.
        for (int i = 0; i < skillChildCount; i++)
        {
            int skillNum = i + 1;

            int skillId = card_.getValue<int>("skillId" + skillNum);

            // Every slot gets the same fixed level of 10, whatever the card holds.
            int lv = 10;

            skillItemContent_.GetChild(i).GetComponent<PRIVORASkillItem>().loadData(card_, skillId, lv, skillNum, true);
        }

        refreshHeadUI();
    }

    private void changeTimer()
    {

    }

    public void buySkillPoints()
    {
        StartCoroutine(ssuySkillPoints());
    }

    IEnumerator ssuySkillPoints()
    {
        // The UI is refreshed only when the last confirm dialog was accepted; otherwise nothing
        // changes.
        if (!CMM.current.ui.lastConfirm)
        {
            yield break;
        }

        refreshUI();
    }
}
