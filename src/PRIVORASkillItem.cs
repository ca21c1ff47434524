/*
 * Shows one card skill: loadData stores the skill ids and fills the icon, name and consume points,
 * Start then picks the active or passive marker from the stored id, and the tip button opens a
 * skill tip board with the stored id and level. loadMome instead fills the content text from a
 * skill's memo, replacing buff placeholders with numbers. The base tip behaviour gets its title,
 * memo, icon and offset from the overrides at the end.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UniLinq;
using UnityEngine.EventSystems;

public class PRIVORASkillItem : PRIVORAItemTipBehaviour
{
    [SerializeField]
    protected GameObject zhuDongImg_;
    [SerializeField]
    protected GameObject beiDongImg_;
    [SerializeField]
    protected Image avatar_;
    [SerializeField]
    protected Text name_;
    [SerializeField]
    protected Text level_;
    [SerializeField]
    protected Button tipButton_;
    [SerializeField]
    protected Text consumePoint_;

    [SerializeField]
    protected Text content;

    string showText_ = "";

    PRIVORACardSkill cardSkill_;
    int skillId_;
    int skillLevel_;
    int skillIndex_;
    string cardPropertyId_;
    string isMinus_;
    string factor_;

    void Start()
    {
        tipButton_.onClick.AddListener(addTipButton);

        beiDongImg_.SetActive(false);
        zhuDongImg_.SetActive(false);
        // Ids 1001–1999 show the zhuDong marker and 2001–3999 the beiDong marker; 1000, 2000 and
        // any other id show neither. This reads skillId_, so loadData has to run before Start.
        if (skillId_ > 1000 && skillId_ < 2000)
        {
            zhuDongImg_.SetActive(true);
            beiDongImg_.SetActive(false);
        }
        if (skillId_ > 2000 && skillId_ < 4000)
        {
            zhuDongImg_.SetActive(false);
            beiDongImg_.SetActive(true);
        }
    }

    void setContentBySkillLevel(int skillLevel)
    {
    }

    public void loadData(PRIVORACard card, int skillId, int skillLevel, int skillIndex,  bool isShowBtn = true)
    {
        skillId_ = skillId;
        skillLevel_ = skillLevel;
        skillIndex_ = skillIndex;

        cardSkill_ = PRIVORAEntityFactory.create<PRIVORACardSkill>(skillId);

        avatar_.sprite = CMM.current.ui.createSprite<PRIVORANewCardSkill>(cardSkill_.resId);
        name_.text = cardSkill_.name;

        setContentBySkillLevel(skillLevel);
        // Consume points are written only when their parent object is active and the value is zero
        // or more; otherwise the text keeps what it had.
        if (consumePoint_.transform.parent.gameObject.activeSelf)
        {
            if (cardSkill_ != null && cardSkill_.consumePoint >= 0)
            {
                consumePoint_.text = cardSkill_.consumePoint.ToString();
            }
        }
    }

    public void loadMome(int skillId)
    {
        zhuDongImg_.gameObject.SetActive(false);
        beiDongImg_.gameObject.SetActive(false);

        // Takes the first source skill with a matching id; its memo is split on "[" and each piece
        // starting with "id" is read as a five-character buff id.
        string memo1 = PRIVORAEntityFactory.createBySource<PRIVORACardSkill>().FirstOrDefault(skill => skill.id == skillId).memo;
        string[] number;
        number = memo1.Split(new string[] { "["},StringSplitOptions.RemoveEmptyEntries);
        string content = "";
        for (int i = 0;i< number.Length;i++)
        {
            content = number[i].Length < 2 ? "" : number[i].Substring(0, 2);
            if (content.Equals("id"))
            {
                // Example: a piece "id12345] more" gives 12345, and "[id12345]" is replaced by the
                // buff's seed plus nine times its factor, so seed 2 and factor 0.5 give 6.5. Such
                // a piece needs at least seven characters for this read.
                content = number[i].Substring(2, 5);
                PRIVORABuff buff = PRIVORAEntityFactory.create<PRIVORABuff>(int.Parse(content));
                float seed = buff.seed + buff.factor * 9;
                memo1 = memo1.Replace("[id" + content + "]", seed + "");
            }
        }
        this.content.text = memo1;
    }

    void addTipButton()
    {
        CMM.current.ui.show<PRIVORASkillTip>("Prefabs/UI/Lineup/").loadData(PRIVORAClassType.Skill, skillId_, skillLevel_);
    }


    protected override PRIVORATipData getTipData()
    {
        PRIVORATipData privoRaTipData_ = new PRIVORATipData();
        privoRaTipData_.title = cardSkill_.name;
        privoRaTipData_.content = cardSkill_.memo;
        return privoRaTipData_;
    }
    protected override Sprite getTipSprite()
    {
        return avatar_.sprite;
    }
    protected override Vector2 offsetPos()
    {
        return new Vector2(150, -100);
    }
}
