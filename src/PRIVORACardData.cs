using UnityEngine;
using UnityEngine.UI;
using System;
using System.Reflection;

/// <summary>
/// Match-time modifiers shared by card attributes and skills. The fields are read and written by
/// name through reflection in PRIVORACardData.create, so renaming a field changes which source value it
/// receives.
/// </summary>
[Serializable]
public class PRIVORAMatchDataValue : PRIVORAObj
{
    public float freeKick;	//点球率
    public float penaltyKick;//反点
    public float energyPer;	//扣蓝
    public float goalKickPer;	//反扣蓝
    public float passPer; //阻断抢断率
    public float brokenPer;	//反阻断抢断率
    public float saveBallPer;//扑落地上球的几率
    public float allPer;
    public float energyAdd;	//技能卡的回蓝速度
    public float shootScore;	//射门时的最低射门属性值
    public float passOrHold; //带阻扯扒如果小于此值则转为过球
    public float hatred;	//仇恨值，数值越高越容易被对方的球员看见	
    public float iceLine; //超过此距离则自动变为带球
    public float autoDeductionScore;//自闭的怒气回复值
    public float scoreExtraDemand;//得分额外需求
    public float singleShootScoreLimit; //单次射门得分上限
    public float skillPointInTimeToAddValue; // 技能点达到一定值时增加具体数值
    public float shootScorePer;	//射门的属性按照这个概率提升
    public float shootScoreFix;	//射门的属性按照这个概率提升
    public float shootCriticalStrickPer;//射门时触发技能爆裂射门概率
    public float shootingingDistanseAddition;//射门距离是额外增加射速
    public float passingDistanseAddition;//传球距离是额外增加传球力度
    public float skillStealsPer;//抢断概率
    public float skillPassPer;//阻断概率
    public float skillSpeedAdditionPer;//队友强行增加的速度
    public float foulPer;//犯规几率
    public float energyAddPer; //回体力时的加速率
    public float headballPer; //头球技能额外概率
    public float shootPer; //射门概率附加
    public float freeKickPer; //任意球概率附加
    public float slidePer; // 铲球概率附加
    public float passballPer; // 传球概率附加
    public float skillAdditionalAccuracyPer; // 技能额外概率
    public float freeKickDistanseAddition; // 角球（任意球）距离是额外增加传球力度
    public float penaltyPer;//点球概率附加
    public float savePenaltyPer;//扑点球附加
    public float saveFreeKickPer;//角球附加
    public float saveNormalBallPer;//扑普通球附加
    public float interceptPer;//抢断附加
    public float striveHeadballPer;//争顶往下引附加
    public float saveHeadballPer;//头球扑救率
    public float recoverPer;//恢复体力附加
    public float skillPoint;//技能点
    public float AntiinterceptionPer;//反抢断
    public float stealInterceptPer;//防守抢断概率
    public float AntiShootInterceptPer;//反射门拦截概率
    public float shootInterceptPer;//射门拦截概率
    public float isXiaoFeiXia;//是否能让守门员消失
    public float AntiShootObstructPer;//反射门阻挡概率
    public float shootObstructPer;//射门阻挡概率
    public float normalEnergyAddPer;//主动球员体力回复增幅
    public float energyDecrease;//阻挡掉的体力
    public float addFlashDistance;//闪现距离
    public float doubleShootPer;//双弹射门概率
    public float decreaseSpeed60Per;//60s降低减速区间的倍率
    public float forbitNormalEnergyAddPer;//被动回体力附加
    public float isTikiTaka;//tikitaka
    public float isLongPassGoalAreaSkill;//长传开大炮
    public float isMessiLighting;//闪电梅西
    public float isManHuangPower;//满黄技能
    public float pushPer;//极限带球过人技能额外概率
    public float tackleTimes;//铲球次数
    public float spotScope;//门将高速扑救半径
    public float kickOffPercentageLimit;//开球技能生效判定上限
    public float forcefoulPer;//技能强行犯规概率
    public float passDistancePer;//强行拦截的距离浮动
    public float addPointSpeedPer;//对方得分借势（槽攻击）推进概率
    public float tackleScope; //铲球范围
    public float flySecond;//飞行一定时间后快速移动
    public float ourHPCutPer;//自己队员单怪掉血的几率
    public float OtherHPCutPer;//其余队员在一个区域掉血的几率
    public float isShiZiHou;//十字狱技能禁止2回合
    public float isLuoYeFeiZhan;//技能落叶飞斩禁止2回合
    public float shootToHeadPercentage;//射归1的机率
    public float isShiZiHouNew;//十字狱技能禁止2回合
    public float doubleRandomRate;  //狂人技能额外出现的概率

    public float kickOffRate;//开球初始值的机率

    public float catchSavesRate;//扑救初始值的机率
    public float coachSaveBallPer; //监督扑救概率
    public float cutBloodFiveSecond;//五秒内中断一次正常回血
    public float isFengYinRecover;//封印回体力
    public float isWoShiShanDian;//我是闪电技能
    public float isTaiShanYaDing1;//泰山压顶技能1
    public float isTaiShanYaDing2;//泰山压顶技能2
    public float isMiaoShouHuiQun;//输出一次
    public float isXingYunLiuShui;//幸运榜技能
    public float isShaFaGuoDuan;//沙法国祸技能
    public float isShaFaGuoDuan2;//沙法国祸技能
    public float isJinGongHaoJiao;//进攻号角技能
    public float isJinGongHaoJiao2;//进攻号角技能
    public float isBuDongRuShan;//不动如山技能
    public float lowHPPer;//低血技能概率
    public float hpSheildPer;//HP屏蔽概率
    public float addPointPer;//得分技能概率
    public float isJiaoQiuZhanShu;//教球战术转化
    public float coachShootingingDistanseAddition;//教练战术射门距离是额外增加射速
    public float isQianDuanToChanQiu;//前断transform铲球技能transform
    public float trackSuccesRate;//一开始技能卡获得的黄卡值成功率
    public float headerPercentage;//头球额外概率
    public float shootStrengthPercentage;//射速额外概率
    public float shootPercentage;//射门额外概率
    public float passBallPercentage;//传球额外概率
    public float dribblingPercentage;//带球额外概率
    public float spotPercentage;//盯防额外概率
    public float competePercentage;//争顶额外概率
    public float tacklePercentage;//铲球额外概率
    public float catchSavesPercentage;//扑救额外概率
    public float kickOffPercentage; //开球额外概率
    public float speedPercentage; //速度额外概率
    public float energyPercentage;//体力 额外概率
}

/// <summary>
/// Adds the twelve base attributes and the overall ability score to the match modifiers. The
/// attribute names match the PRIVORACardStar columns and the revise classes.
/// </summary>
[Serializable]
public class PRIVORACardValue : PRIVORAMatchDataValue
{
    [PRIVORAInsColor(1f, 1f, 0f)]
    public float energy;   // 体力
    public float speed; //速度
    public float header;  //头球
    public float shootStrength;  //射速
    public float shoot;  //射门
    public float passBall;  //传球
    public float dribbling;  //带球
    public float spot;  //盯防
    public float compete;  //争顶
    public float tackle;  //铲球
    public float catchSaves;  //扑救
    public float kickOff;  //开球

    [PRIVORAInsColor(0f, 1f, 0f)]
    public float abilityValue; // 能力
}


/// <summary>
/// Card data built from a card record by PRIVORACardData.create, plus the skills resolved from the
/// skill ids and from equipped armour and skill books.
/// </summary>
[Serializable]
public sealed class PRIVORACardData : PRIVORACardValue
{

    [PRIVORAInsColor(1f, 1f, 0f)]
    public int id;
    public string name;
    public int resId;
    public PRIVORACardPostion footballerPosition1;
    public PRIVORACardPostion footballerPosition2;
    public PRIVORACardPostion footballerPosition3;
    public int level;
    public int star;    //星级
    public int skillId1;
    public int skillId2;
    public int skillId3;
    public int skillId4;
    public int skillId5;
    public int skillLevel1;
    public int skillLevel2;
    public int skillLevel3;
    public int skillLevel4;
    public int skillLevel5;
    public int steps;   //阶级
    public int height; //身高
    public int heroShape; // body shape of the baller's model; the referee's gesture in the drills depends on it
    public int FIFAAbility;//FIFA能力
    public int cardNumber;//卡片编号  
    public int skillHomeOdds; //主场出技能的几率
    public int skillGuestOdds; //客场出技能的几率
    public int PRIVORACardState; //技能卡头顶的状态    0 正常  1 去原地待命（梦幻） 2 删除（开狱）3 进原地待命（无双）
    public string godModel;
    public string sound;
    public int state;
    public PRIVORACardSkill[] skills;
    public PRIVORACardSkill[] armorSkills;//铠甲装备技能
    public PRIVORACardSkill[] bookSkills;//技能书装备技能
    public PRIVORALineupItem[] armorSkillItems;//铠甲装备item
    public PRIVORALineupItem[] bookSkillItems;//技能书装备item
    public PRIVORACardSkill[] teamSkills;
    public PRIVORACardSkill[] coachSkills;
    /// <summary>
    /// Copies every public field whose name also exists on the source record, then resolves the
    /// skills. Fields missing on the source keep their defaults.
    /// </summary>
    /// <summary>
    /// The card values as they came from the network; the card data holds them itself. Internal, so
    /// clone and ToString, which walk the public members, do not follow it back into this object.
    /// </summary>
    internal PRIVORACardData networkData
    {
        get { return this; }
    }

    /// <summary>
    /// Takes over the values of a card of the match service: every field that the card has under
    /// the same name and type.
    /// </summary>
    public void updateBaseValue(Card card)
    {
        foreach (FieldInfo fi in GetType().GetFields())
        {
            FieldInfo cardField = card.GetType().GetField(fi.Name);
            if (cardField != null && cardField.FieldType == fi.FieldType)
            {
                fi.SetValue(this, cardField.GetValue(card));
            }
        }
    }

    public static PRIVORACardData create(PRIVORAEnity card)
    {
        PRIVORACardData cardData = new PRIVORACardData();

        // GetMembers also returns methods and properties, so the MemberType test keeps only
        // fields. Properties such as activeSkillPoints are never copied.
        foreach (var fi in cardData.GetType().GetMembers())
        {
            if (fi.MemberType == MemberTypes.Field && card.existMember(fi.Name))
            {
                // The value is passed as object, so the source member's type has to fit the target
                // field for setValue to take it.
                cardData.setValue(fi.Name, card.getValue<object>(fi.Name));
            }
        }

        // There is always one slot per skillId1..skillId5. A slot stays null when its id is
        // negative, so readers of skills must allow null entries.
        cardData.skills = new PRIVORACardSkill[5];
        for (int i = 1; i <= 5; i++)
        {
            // The skill ids are read by building the field name, so these five fields must keep
            // the skillIdN naming.
            int id = cardData.getValue<int>("skillId" + i);
            // Zero counts as a valid skill id here. Only negative ids leave the slot empty.
            if (id >= 0)
            {
                PRIVORACardSkill skillTemp = PRIVORAEntityFactory.create<PRIVORACardSkill>(id);
                // The level is set on the template before cloning so the copy carries level 10. It
                // does not come from skillLevelN.
                skillTemp.level = 10;
                // cloneField copies fields only. id, name, memo and title are then set by hand
                // from the template.
                cardData.skills[i - 1] = skillTemp.cloneField<PRIVORACardSkill>();
                cardData.skills[i - 1].id = id;
                cardData.skills[i - 1].name = skillTemp.name;
                cardData.skills[i - 1].memo = skillTemp.memo;
                cardData.skills[i - 1].title = skillTemp.title;

            }
        }


        // The first pass counts qualifying items so the arrays can be given exact sizes. The fill
        // passes below must use the same conditions, or the index will run past the array or leave
        // null entries.
        int armor = 0, skillbook = 0;
        // The cast means create expects a PRIVORACard. Any other PRIVORAEnity makes the cast throw.
        PRIVORALineupItem[] coreGameItems = ((PRIVORACard)card).coreGameItems;
        if (coreGameItems != null && coreGameItems.Length > 0)
        {
            for (int i = 0; i < coreGameItems.Length; i++)
            {
                // An item counts only when its id is above zero. Empty equipment slots are
                // expected to carry id 0 or less.
                if (coreGameItems[i].itemType == PRIVORAClassType.PRIVORACoreGameArmor && coreGameItems[i].id > 0)
                {
                    armor++;
                }
                if (coreGameItems[i].itemType == PRIVORAClassType.PRIVORACoreGameSkillBook && coreGameItems[i].id > 0)
                {
                    skillbook++;
                }
            }
        }
        // With no qualifying armour, armorSkills and armorSkillItems stay null rather than
        // becoming empty arrays.
        if (armor > 0)
        {
            cardData.armorSkills = new PRIVORACardSkill[armor];
            cardData.armorSkillItems = new PRIVORALineupItem[armor];
            // i3 moves only on a match, so armour skills fill the array in equipment order with no
            // gaps.
            int i3 = 0;
            for (int i1 = 0; i1 < coreGameItems.Length; i1++)
            {
                if (coreGameItems[i1].itemType == PRIVORAClassType.PRIVORACoreGameArmor && coreGameItems[i1].id > 0)
                {
                    // The equipment definition is looked up by itemId, while the check above uses
                    // id.
                    PRIVORACoreGameArmor armorj = PRIVORAEntityFactory.create<PRIVORACoreGameArmor>(coreGameItems[i1].itemId);
                    PRIVORACardSkill armorSkillTemp = PRIVORAEntityFactory.create<PRIVORACardSkill>(armorj.skillId);
                    // Equipment skills are always cloned at level 1.
                    armorSkillTemp.level = 1;
                    cardData.armorSkills[i3] = armorSkillTemp.cloneField<PRIVORACardSkill>();
                    cardData.armorSkills[i3].id = armorj.skillId;
                    cardData.armorSkills[i3].name = armorSkillTemp.name;
                    cardData.armorSkills[i3].memo = armorSkillTemp.memo;
                    cardData.armorSkills[i3].title = armorSkillTemp.title;
                    // The item is shallow-copied, so any reference fields inside it are still
                    // shared with coreGameItems.
                    cardData.armorSkillItems[i3] = coreGameItems[i1].ShallowCopy();
                    i3++;

                }
            }
        }

        // Only the first qualifying skill book is taken; the loop stops after it. Any further
        // slots in bookSkills and bookSkillItems stay null.
        if (skillbook > 0)
        {
            cardData.bookSkills = new PRIVORACardSkill[skillbook];
            cardData.bookSkillItems = new PRIVORALineupItem[skillbook];
            for (int i1 = 0; i1 < coreGameItems.Length; i1++)
            {
                if (coreGameItems[i1].itemType == PRIVORAClassType.PRIVORACoreGameSkillBook && coreGameItems[i1].id > 0)
                {
                    PRIVORACoreGameSkillBook skiillbookj = PRIVORAEntityFactory.create<PRIVORACoreGameSkillBook>(coreGameItems[i1].itemId);
                    PRIVORACardSkill bookSkillTemp = PRIVORAEntityFactory.create<PRIVORACardSkill>(skiillbookj.skillId);
                    bookSkillTemp.level = 1;
                    cardData.bookSkills[0] = bookSkillTemp.cloneField<PRIVORACardSkill>();
                    cardData.bookSkills[0].id = skiillbookj.skillId;
                    cardData.bookSkills[0].name = bookSkillTemp.name;
                    cardData.bookSkills[0].memo = bookSkillTemp.memo;
                    cardData.bookSkills[0].title = bookSkillTemp.title;
                    cardData.bookSkillItems[0] = coreGameItems[i1].ShallowCopy();
                    break;
                }
            }
        }


        return cardData;
    }
    int activeSkillPoints_;
    /// <summary>
    /// The getter returns the first skill's consume point, or the stored value when that slot is empty.
    /// </summary>
    public int activeSkillPoints
    {
        set
        {
            activeSkillPoints_=value;
        }
        get
        {
            if (skills == null || skills.Length == 0 || skills[0] == null)
            {
                return activeSkillPoints_;
            }
            return skills[0].consumePoint;
        }
    }

}
