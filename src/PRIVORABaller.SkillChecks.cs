/*
 * Answers skill queries for a baller, either by testing a numeric flag on its data against a value
 * band or by scanning its active buff wrappers for particular buff ids, and applies a few effects
 * when a skill holds. Tiered flags use bands: a value between 0 and 1.5 selects the base tier and
 * one between 1.5 and 3 selects the stronger tier, so a flag of exactly 1.5 matches neither. The
 * check methods pair these queries with fetter buffs added through the core game manager, on this
 * baller, on the opposing team's GKBaller or on a given next baller. The rest times passes and AI
 * thinking against Time.time, plays idle stand animations and draws a debug circle along the
 * velocity.
 */
using UnityEngine;

public partial class PRIVORABaller : PRIVORACharacter
{
    //小飞侠技能
    public bool isSkillLvYinJingLing()
    {
        bool ret = false;
        // Only the band above 4.5 and below 6 counts for this flag, so a value of 1 or 2, which
        // selects a tier for other flags, returns false here.
        if (data.isXiaoFeiXia > 4.5f && data.isXiaoFeiXia < 6f)
        {
            ret = true;
        }
        return ret;
    }

    //封印回复
    public bool isSkillFengYinRecover()
    {
        bool ret = false;
        // Base tier only: a flag of 1 returns true, 2 returns false, and 0 means the skill is
        // absent.
        if (data.isFengYinRecover > 0 && data.isFengYinRecover < 1.5f)
        {
            ret = true;
        }
        return ret;
    }

    public bool isSkillWingerKiller()
    {
        bool ret = false;
        // The null and empty guard lets a baller with no buff list answer false, and the loop
        // stops at the first wrapper whose buff id matches.
        if (allBuffWrappers_ != null && allBuffWrappers_.Count > 0)
        {
            for (int i = 0; i < allBuffWrappers_.Count; i++)
            {
                if (allBuffWrappers_[i].buff.id == 11863)
                {//锐边杀手buff
                    ret = true;
                    break;
                }
            }
        }
        return ret;
    }

    //神经刀
    public bool isSkillShenJingDao()
    {
        bool ret = false;
        // Any positive chance enables the skill, and no upper band applies, unlike the tiered
        // flags.
        if (data.doubleShootPer > 0)
        {
            ret = true;
        }
        return ret;
    }

    //tiki taka
    public bool isSkillTikiTaka()
    {
        bool ret = false;
        if (data.isTikiTaka > 0 && data.isTikiTaka < 1.5f)
        {
            ret = true;
        }
        return ret;
    }

    //登峰造极，直塞3
    public bool isSkillLongPassGoalArea()
    {
        bool ret = false;
        if (data.isLongPassGoalAreaSkill > 0f && data.isLongPassGoalAreaSkill < 1.5f)
        {
            ret = true;
        }
        return ret;
    }

    //梅西光照
    public bool isSkillMessiLighting()
    {
        bool ret = false;
        if (data.isMessiLighting > 0 && data.isMessiLighting < 1.5f)
        {
            ret = true;
        }
        return ret;
    }

    //曼光
    public bool isSkillManHuangPower()
    {
        bool ret = false;
        if (data.isManHuangPower > 0 && data.isManHuangPower < 1.5f)
        {
            ret = true;
        }
        return ret;
    }

    //梅西小飞侠
    public bool isSkillFlyMan()
    {
        bool ret = false;
        // Any positive flySecond value counts, so this is a plain positive check rather than a
        // tier check.
        if (data.flySecond > 0f)
        {
            ret = true;
        }
        return ret;
    }

    //我是闪电
    public bool isSkillWoShiShanDian()
    {
        bool ret = false;
        if (data.isWoShiShanDian > 0f)
        {
            ret = true;
        }
        return ret;
    }


    //泰山压顶1
    public void checkSkillTaiShanYaDing()
    {
        // Both tiers read the same flag in disjoint bands, so at most one of buffs 9002 and 9003
        // is added per call, aimed at the opposing team's GKBaller.
        if (isSkillTaiShanYaDing1())
        {
            PRIVORACoreGameManager.current.addFetterBuff(this, theOtherTeam.GKBaller, 9002);
        }
        if (isSkillTaiShanYaDing1Plus())
        {
            PRIVORACoreGameManager.current.addFetterBuff(this, theOtherTeam.GKBaller, 9003);
        }
    }

    //泰山压顶
    public bool isSkillTaiShanYaDing1()
    {
        bool ret = false;
        if (data.isTaiShanYaDing1 > 0 && data.isTaiShanYaDing1 < 1.5f)
        {
            ret = true;
        }
        return ret;
    }

    //泰山压顶+
    public bool isSkillTaiShanYaDing1Plus()
    {
        bool ret = false;
        // Plus tier: a flag of 2 returns true here and false in isSkillTaiShanYaDing1.
        if (data.isTaiShanYaDing1 > 1.5f && data.isTaiShanYaDing1 < 3f)
        {
            ret = true;
        }
        return ret;
    }


    //泰山压顶2
    public bool isSkillTaiShanYaDing2()
    {
        bool ret = false;
        // Any positive value counts, so this flag has no tiers.
        if (data.isTaiShanYaDing2 > 0)
        {
            ret = true;
        }
        return ret;
    }

    //妙手回春
    public void checkMiaoShouHuiQun()
    {
        // The same disjoint bands on one flag apply here, so a single call adds 9004 or 9005 to
        // this baller, never both.
        if (isSkillMiaoShouHuiQun())
        {
            PRIVORACoreGameManager.current.addFetterBuff(this, 9004);
        }
        if (isSkillMiaoShouHuiQun2())
        {
            PRIVORACoreGameManager.current.addFetterBuff(this, 9005);
        }
    }

    //妙手回春
    public bool isSkillMiaoShouHuiQun()
    {
        bool ret = false;
        if (data.isMiaoShouHuiQun > 0 && data.isMiaoShouHuiQun < 1.5f)
        {
            ret = true;
        }
        return ret;
    }

    public bool isSkillMiaoShouHuiQun2()
    {
        bool ret = false;
        if (data.isMiaoShouHuiQun > 1.5f && data.isMiaoShouHuiQun < 3f)
        {
            ret = true;
        }
        return ret;
    }

    //行运流水-曼加加
    public bool isSkillXingYunLiuShui()
    {
        bool ret = false;
        if (data.isXingYunLiuShui > 0 && data.isXingYunLiuShui < 1.5f)
        {
            ret = true;
        }
        return ret;
    }

    //血遁
    public bool isSkillShaFaGuoDuan()
    {
        bool ret = false;
        if (data.isShaFaGuoDuan > 0 && data.isShaFaGuoDuan < 1.5f)
        {
            ret = true;
        }
        return ret;
    }

    //血遁3
    public bool isSkillShaFaGuoDuan3()
    {
        bool ret = false;
        if (data.isShaFaGuoDuan > 1.5f && data.isShaFaGuoDuan < 3f)
        {
            ret = true;
        }
        return ret;
    }

    //血遁2
    public bool isSkillShaFaGuoDuan2()
    {
        bool ret = false;
        if (data.isShaFaGuoDuan2 > 0 && data.isShaFaGuoDuan2 < 1.5f)
        {
            ret = true;
        }
        return ret;
    }

    //金钩禾脚-凯凯盖
    public void checkJinGongHaoJiao(PRIVORABaller nextBaller)
    {
        // Unlike the two checks above, these tiers read two separate flags, so both buffs can be
        // added to nextBaller in the same call.
        if (isSkillJinGongHaoJiao())
        {
            PRIVORACoreGameManager.current.addFetterBuff(this, nextBaller, 9012);
        }
        if (isSkillJinGongHaoJiao2())
        {
            PRIVORACoreGameManager.current.addFetterBuff(this, nextBaller, 9013);
        }
    }

    //金钩禾脚-凯凯盖
    public bool isSkillJinGongHaoJiao()
    {
        bool ret = false;
        if (data.isJinGongHaoJiao > 0 && data.isJinGongHaoJiao < 1.5f)
        {
            ret = true;
        }
        return ret;
    }

    public bool isSkillJinGongHaoJiao2()
    {
        bool ret = false;
        if (data.isJinGongHaoJiao2 > 0 && data.isJinGongHaoJiao2 < 1.5f)
        {
            ret = true;
        }
        return ret;
    }

    //不动如山-希尔德
    public bool isSkillBuDongRuShan()
    {
        bool ret = false;
        if (data.isBuDongRuShan > 0 && data.isBuDongRuShan < 1.5f)
        {
            ret = true;
        }
        return ret;
    }

    //唯舍-天神
    public bool isSkillWeiSheAndTianShenXiaFan()
    {
        bool ret = false;
        if (allBuffWrappers_ != null && allBuffWrappers_.Count > 0)
        {
            for (int i = 0; i < allBuffWrappers_.Count; i++)
            {
                DFCBUFFWrapper item = allBuffWrappers_[i];
                // Returns true if any of the three buff ids is active, and the loop stops on the
                // first hit.
                if (item.buff.id == 11201 || item.buff.id == 10201 || item.buff.id == 11624)
                {
                    ret = true;
                    break;
                }
            }
        }
        return ret;
    }

    //探囊取物-林加德
    public void checkTanNangQuWu()
    {
        // Moves a percentage of the opposing team's points to this team. For example, with 250
        // opponent points and addPointPer 10, FloorToInt(25.0) gives 25, so this team gains 25 and
        // the opponent loses 25; with 255 points, 25.5 floors to 25.
        if(data.addPointPer > 0f)
        {
            // The effect is spawned under the game manager's transform, then moved to this
            // baller's position and given this transform through setParent.
            GameObject circle = PRIVORACoreGameManager.current.showSkillEffect(DFCGM.current.transform, 2191);
            if (circle)
            {
                circle.transform.position = transform.position;
                circle.gameObject.GetComponent<GuZhuYiZhi>().setParent(transform);
            }
            int addPoint = Mathf.FloorToInt(theOtherTeam.data.points * (data.addPointPer / 100f));
            team.addTeamPoint(addPoint);
            theOtherTeam.addTeamPoint(-addPoint);
        }
    }

    //失子后
    public bool isShiZiHou()
    {
        bool ret = false;
        if (data.isShiZiHou > 0 && data.isShiZiHou < 1.5f)
        {
            ret = true;
        }
        return ret;
    }

    //失子后
    public bool isShiZiHouNew()
    {
        bool ret = false;
        if (data.isShiZiHouNew > 0 && data.isShiZiHouNew < 1.5f)
        {
            ret = true;
        }
        return ret;
    }

    //落叶飞斩
    public bool isLuoYeFeiZhan()
    {
        bool ret = false;
        if (data.isLuoYeFeiZhan > 0 && data.isLuoYeFeiZhan < 1.5f)
        {
            ret = true;
        }
        return ret;
    }

    //连天方兽
    public bool isSkillLianShiFangShou()
    {
        bool ret = false;
        if (allBuffWrappers_ != null && allBuffWrappers_.Count > 0)
        {
            for (int i = 0; i < allBuffWrappers_.Count; i++)
            {
                DFCBUFFWrapper item = allBuffWrappers_[i];
                if (item.buff.id == 11151 || item.buff.id == 10151)
                {
                    ret = true;
                    break;
                }
            }
        }
        // A matching buff is overridden whenever isSkillWoShiShanDian holds, so the two skills
        // never both report true.
        if (ret && isSkillWoShiShanDian())
        {//强化技能挡我是闪电。
            ret = false;
        }
        return ret;
    }

    //叫枪战术
    public bool isJiaoQiuZhanShu()
    {
        bool ret = false;
        if (data.isJiaoQiuZhanShu > 0 && data.isJiaoQiuZhanShu < 1.5f)
        {
            ret = true;
        }
        return ret;
    }

    //谦逊求陈球
    public bool isQianDuanToChanQiu()
    {
        bool ret = false;
        if (data.isQianDuanToChanQiu > 0 && data.isQianDuanToChanQiu < 1.5f)
        {
            ret = true;
        }
        return ret;
    }

    //摸帝
    public bool isMoDiBuff()
    {
        bool ret = false;
        if (allBuffWrappers_ != null && allBuffWrappers_.Count > 0)
        {
            for (int i = 0; i < allBuffWrappers_.Count; i++)
            {
                if (allBuffWrappers_[i].buff.id == 11643)
                {
                    ret = true;
                    break;
                }
            }
        }
        return ret;
    }

    //清除法老之咒buff
    public void removeFaLaoZuZhouBuff()
    {
        if (allBuffWrappers_ != null && allBuffWrappers_.Count > 0)
        {
            for (int i = 0; i < allBuffWrappers_.Count; i++)
            {
                DFCBUFFWrapper item = allBuffWrappers_[i];
                // The break ends the loop right after removeBuff, so at most one wrapper with this
                // id is handled per call.
                if (item.buff.id == 11611)
                {
                    // Elapsed time is pushed far past any normal duration before removal, and
                    // matching effect objects get exeTime 0 so their timers end as well.
                    item.elapsedTime = 999f;
                    DFCFXAutoTime[] fxItems = transform.GetComponentsInChildren<DFCFXAutoTime>();
                    if (fxItems.Length > 0)
                    {
                        for (int j = 0; j < fxItems.Length; j++)
                        {
                            // Effects are matched by the name Unity gives an instance of a prefab
                            // named 11611.
                            if (fxItems[j].gameObject.name.Equals("11611(Clone)"))
                            {
                                fxItems[j].exeTime = 0f;
                            }
                        }
                    }
                    removeBuff(item);
                    break;
                }
            }
        }
    }

    //最后传球时间
    public float lastPassBallTime
    {
        set
        {
            lastPassBallTime_ = value;
        }
        get
        {
            return lastPassBallTime_;
        }
    }

    //是否可以传球
    public bool inLastPassBallFlag()
    {
        // The result is also cached in inLastPassBallFlag_. For example, with
        // LastPassBallTimeLimit 2 and a last pass at 10 s, the time 11.5 s gives 1.5 <= 2 and
        // returns true, while 12.5 s returns false.
        inLastPassBallFlag_ = (Time.time - lastPassBallTime_) <= LastPassBallTimeLimit;
        return inLastPassBallFlag_;
    }

    //AI思考是否超时
    public bool aiThinkTimeLimitFinish(DFCAI<PRIVORABaller> ai)
    {
        // Unlike aiThinkTimeLimit below, this uses the unscaled limit and does not stamp
        // lastThinkTime when it is still 0.
        return (Time.time - ai.lastThinkTime) > ai.LastThinkTimeLimit;
    }

    //AI思考是否超时
    public bool aiThinkTimeLimit(DFCAI<PRIVORABaller> ai)
    {
        // A lastThinkTime of 0 marks an AI that has not thought yet, so it is stamped with the
        // current time and allowed to think at once.
        if (ai.lastThinkTime == 0f)
        {//Start of Game
            ai.lastThinkTime = Time.time;
            return true;
        }
        // More tackleTimes shortens the wait. With tackleTimes 40 the factor is 1 - 0.2 = 0.8, so
        // a 1 s limit becomes 0.8 s; at 200 the factor reaches 0 and any elapsed time passes.
        return (Time.time - ai.lastThinkTime) > ai.LastThinkTimeLimit * (1f - 0.5f * data.tackleTimes / 100f);
    }

    public bool teamThinkTimeLimit()
    {
        bool ret = false;
        // Returns true when the team's steal think time is 0 or negative, and any positive value
        // gives false.
        float lastThinkTime = team.lastStealThinkTime;
        if (lastThinkTime == 0f)
        {
            ret = true;
        }
        else
        {
            ret = lastThinkTime < 0f;
        }

        return ret;
    }

    public float aiThinkStealScope(DFCAI<PRIVORABaller> ai)
    {
        // The base steal radius of 3.5 is widened by tackleScope, so a tackleScope of 1.5 gives 5.
        float ret = 3.5f + data.tackleScope;
        return ret;
    }

    //Play Waitting Stand
    public void playWaittingStand()
    {
        // Velocity is zeroed through the temp velocity for the idle pose, and exitWaittingStand
        // restores it with resetTempVelocity, so the two calls are meant to be paired.
        setTempVelocity(Vector3.zero);
        // The integer overload excludes the maximum, so rnd is 1, 2 or 3, each picking one of
        // three stand clips.
        int rnd = Random.Range(1, 4);
        if (rnd == 1)
        {
            // Playing from normalized time 0 and then calling Update(0f) applies the new state in
            // the same frame instead of waiting for the next animator tick.
            animator.Play("WaittingStand1", 0, 0);
            animator.Update(0f);
        }
        else if (rnd == 2)
        {
            animator.Play("WaittingStand2", 0, 0);
            animator.Update(0f);
        }
        else
        {
            animator.Play("WaittingStand3", 0, 0);
            animator.Update(0f);
        }
    }

    //Exit Waitting Stand
    public void exitWaittingStand(PRIVORABaller baller)
    {
        resetTempVelocity();
        animator.Play("Waiting", 0, 0);
        animator.Update(0f);
    }

    public void drawCircle(float radius)
    {
        // The circle is drawn along the rigidbody's normalized velocity, and when the baller is
        // still this direction is the zero vector.
        PRIVORACoreGameManager.current.drawCircle(transform.position, GetComponent<Rigidbody>().velocity.normalized, radius, 36);
    }
}
