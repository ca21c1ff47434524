/*
 * Fills a tooltip panel either for a card skill, looked up by id and level, or from a TipData
 * record plus an icon sprite. The skill path labels the title by id range, turns buff placeholders
 * in the skill memo into numbers scaled to the level, and hides the widgets it does not use. The
 * TipData paths copy the text fields, show the comment only when it has text, and show or hide the
 * price row by priceType.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class SkillTip : CCMaskBehaviour
{
    [SerializeField]
    protected Image qualityAvatar_;
    [SerializeField]
    protected Image itemAvatar_;
    [SerializeField]
    protected Image debirsAvatar_;
    [SerializeField]
    protected Image soulStoneAvatar_;
    [SerializeField]
    protected Text title;
    [SerializeField]
    protected Text subTitle;
    [SerializeField]
    protected Text content;
    [SerializeField]
    protected Text comment;
    [SerializeField]
    protected Text priceText;
    [SerializeField]
    protected Image priceIcon;

    /// <summary>
    /// Only ClassType.Skill is handled; any other type leaves the panel as it was.
    /// </summary>
    public void loadData(ClassType type, int skillId, int skillLevel)
    {
        if (type == ClassType.Skill)
        {
            CardSkill skill = CCEntityFactory.createBySource<CardSkill>().FirstOrDefault(a =>
            {
                return a.id == skillId;
            });
            itemAvatar_.sprite = CMM.current.ui.createSprite<CardSkill>((int)skill.resId);
            // Ids 1001–1999 and 2001–3999 get different suffix labels; any other id, including
            // 1000, 2000 and 4000 or more, leaves title.text unchanged.
            if (skillId > 1000 && skillId < 2000) {
                title.text = skill.name + "(主动)";
            }
            if (skillId > 2000 && skillId <4000) {
                title.text = skill.name + "(被动)";
            } 
            // A negative level is shown and computed as 1; zero passes through, so it shows Lv.0
            // and each buff value comes out as seed minus factor.
            if (skillLevel < 0) {
                skillLevel = 1;
                subTitle.text = "Lv.1";
            } else {
                subTitle.text = "Lv." + skillLevel;
            }


            string memo = skill.memo;
            // Splitting on [ leaves each placeholder at the start of a piece, e.g. "Deal [id12345]
            // damage" gives "Deal " and "id12345] damage".
            string[] mems = memo.Split(new string[] { "[" }, System.StringSplitOptions.RemoveEmptyEntries);
            string target = "";
            for (int i = 0; i < mems.Length; i++)
            {
                // A piece shorter than two characters cannot hold a placeholder, so its target
                // stays empty.
                target = mems[i].Length < 2 ? "" : mems[i].Substring(0, 2);
                if (target.Equals("id"))
                {
                    // The five characters after id are read as the buff id, so placeholders take
                    // the form [id, five digits, ]. With seed 10, factor 2 and level 3, [id12345]
                    // becomes 14.
                    target = mems[i].Substring(2, 5);
                    Buff buff = CCEntityFactory.create<Buff>(int.Parse(target));
                    float buffValue = buff.seed + buff.factor *(skillLevel-1);
                    memo = memo.Replace("[id" + target + "]", "" + buffValue);
                }
            }

            content.text = memo;
            debirsAvatar_.gameObject.SetActive(false);
            soulStoneAvatar_.gameObject.SetActive(false);
            comment.gameObject.SetActive(false);
            priceText.gameObject.SetActive(false);
            priceIcon.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 为了方便新手引导添加的重载
    /// </summary>
    public void loadData(Sprite source,int id)
    {

        TipData tipData = CCEntityFactory.create<TipData>(id);
        loadData(source, tipData);
    }

    public void loadData(Sprite source, TipData tipData)
    {
        itemAvatar_.sprite = source;
        title.text = tipData.title;
        subTitle.text = tipData.subTitle;
        content.text = tipData.content;
        if (string.IsNullOrEmpty(tipData.comment))
        {
            comment.gameObject.SetActive(false);
        }
        else
        {
            comment.gameObject.SetActive(true);
            comment.text = tipData.comment;
        }

        if(tipData.priceType != 0)
        {
            // The price icon is the currency icon of priceType.
            Sprite sp = CMM.current.ui.createSprite(tipData.priceType == PriceType.Diamond ? ClassType.Diamond : ClassType.Money);
            priceIcon.sprite = sp;
            // The whole parent of priceText is shown or hidden, not priceText alone.
            priceText.transform.parent.gameObject.SetActive(true);
            priceText.text = tipData.price;
        }
        else
        {
            priceText.transform.parent.gameObject.SetActive(false);
        }
    }
}
