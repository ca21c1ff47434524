/// <summary>
/// Groups passive skill identifiers as string constants inside the nested PassiveName class, which
/// the existing comments divide into shooting, passing, dribbling, defending and other skills. Each
/// value is the exact text of its constant's name, and every name ends in AICondition. For example,
/// PassiveSkillName.PassiveName.ShootingAICondition gives "ShootingAICondition". PassiveName and
/// ExeName are both sealed and have private constructors, so they cannot be subclassed or created
/// from outside and serve only as containers. ExeName declares no constants.
/// </summary>
public sealed class PassiveSkillName
{
    public sealed class PassiveName
    {
        //射门类AI技能
        /// <summary>冲刺射门
        /// 进攻模式：有一定概率强制射门</summary>
        public const string ShootingAICondition = "ShootingAICondition";
        /// <summary>领悟外设
        /// 本场比赛被认定进攻模式后在禁区内时，有一定概率强制射门。高亮显示技能</summary>
        public const string ShootingInGoalAreaAICondition = "ShootingInGoalAreaAICondition";
        /// <summary>远射
        /// 本场比赛被认定进攻模式后在场上非禁区位置时，有一定概率强制射门。高亮显示技能</summary>
        public const string ShootingOutGoalAreaAICondition = "ShootingOutGoalAreaAICondition";
        /// <summary>左右开弓
        /// 快速进攻模式：有一定概率强制射门。高亮显示技能</summary>
        public const string ShootingFlowAICondition = "ShootingFlowAICondition";
        /// <summary>阵线活跃
        /// 本次进攻组别中，如果你的射门力量排行前五名，有一定概率强制射门</summary>
        public const string ShootingOtherGreat5AICondition = "ShootingOtherGreat5AICondition";

        //传球类AI技能
        /// <summary>金色妙传
        /// 本场比赛被认定进攻模式后在非禁区位置时，有一定概率强制开出长传。高亮显示技能</summary>
        public const string PassingLongAICondition = "PassingLongAICondition";
        /// <summary>梯次传递
        /// 本场比赛被认定进攻模式后做出开出短传决策时，有一定概率强制开出短传。高亮显示技能</summary>
        public const string PassingShortAICondition = "PassingShortAICondition";
        /// <summary>过顶球力量
        /// 本场比赛被认定控球模式后做出开出长传决策时，有一定概率强制开出长传。高亮显示技能</summary>
        public const string PassingLongOtherGoalAreaAICondition = "PassingLongOtherGoalAreaAICondition";

        //盘带过人类AI技能
        /// <summary>无坚不摧
        /// 本场比赛被认定控球模式后做出过人行为时，有一定概率强行过人</summary>
        public const string BreakThroughSuccAICondition = "BreakThroughSuccAICondition";
        /// <summary>突破束缚
        /// 本场比赛被认定控球模式后做出过人行为失败时，有一定概率强行过人</summary>
        public const string BreakThroughFailAICondition = "BreakThroughFailAICondition";
        /// <summary>地面进攻上
        /// 进攻模式时：在场上非禁区位置，有一定概率强制过人</summary>
        public const string BreakThroughM3Other1AICondition = "BreakThroughM3Other1AICondition";

        //防守拦截类AI技能
        /// <summary>后场极限速度
        /// 本场比赛被认定快速进攻模式后由于自动前冲改变球员运动轨迹时，有一定概率强制死盯敌方持球球员。高亮显示技能</summary>
        public const string InterceptInOtherGoalAreaAICondition = "InterceptInOtherGoalAreaAICondition";
        /// <summary>单极撤销
        /// 如果是本场比赛单极死盯的球员用出单极拦截，有一定概率强制死盯敌方持球球员。高亮显示技能</summary>
        public const string SinglePoleAICondition = "SinglePoleAICondition";
        /// <summary>惩戒
        /// 本方执行任意球时，有一定概率强制死盯。高亮显示技能</summary>
        public const string CurrentBallerFreekickAICondition = "CurrentBallerFreekickAICondition";
        /// <summary>底线驱赶
        /// 本方执行底线球时，有一定概率强制死盯。高亮显示技能</summary>
        public const string CurrentBallerLineBallAICondition = "CurrentBallerLineBallAICondition";
        /// <summary>角球_定位造犯规
        /// 本方执行角球时，有一定概率强制死盯。高亮显示技能</summary>
        public const string CurrentBallerCornerKickAICondition = "CurrentBallerCornerKickAICondition";
        /// <summary>无意更新
        /// 你开出的死球得到妙传时，有一定概率对离妙传远的对方球员强制死盯。高亮显示技能</summary>
        public const string InterceptOtherBeforeAICondition = "InterceptOtherBeforeAICondition";
        /// <summary>继续盯人
        /// 本次死盯针对的敌方持球球员做出横传时，有一定概率强制死盯接球球员。高亮显示技能</summary>
        public const string InterceptFrontOtherBeforeAICondition = "InterceptFrontOtherBeforeAICondition";
        /// <summary>堵截守护
        /// 做出死盯时，有一定概率死盯本队最后一个后卫球员。高亮显示技能</summary>
        public const string InterceptLastDefinderBeforeAICondition = "InterceptLastDefinderBeforeAICondition";
        /// <summary>达成交易
        /// 当你的后卫死盯失败后，有一定概率本方其他后卫继续死盯。高亮显示技能</summary>
        public const string InterceptFailAfterAICondition = "InterceptFailAfterAICondition";
        /// <summary>天映清河
        /// 对方射门后，你所选的进行扑救的后卫球员，有一定概率强制将球从第一个扑出的守门员手中断出。断球后可以输出控制哦。</summary>
        public const string SaveBallBeforeAICondition = "SaveBallBeforeAICondition";
        /// <summary>横断天下
        /// 对方射门，本方没有守门员，如果本方选择后卫球员扑救，有一定概率将球从对方先扑救的球员手中断出。</summary>
        public const string SaveBallAfterAICondition = "SaveBallAfterAICondition";
        /// <summary>越位阵线
        /// 对方前锋死盯后的传球且球传出时，有一定概率强制死盯本队最后一个后卫球员。</summary>
        public const string InterceptFWOtherBeforeAICondition = "InterceptFWOtherBeforeAICondition";
        /// <summary>领悟鲨鱼
        /// 对方开出角球、任意球、点球扑救时，对方第一个扑出的守门员有一定概率强制将球从球门口断出。</summary>
        public const string SaveBallWhenOtherPenaltyKickBeforeAICondition = "SaveBallWhenOtherPenaltyKickBeforeAICondition";
        /// <summary>墨静
        /// 对方开出角球、任意球、点球扑救时，本方有一定概率强制将球从对方守门员手中断出。</summary>
        public const string SaveBallWhenOtherFreeKickBeforeAICondition = "SaveBallWhenOtherFreeKickBeforeAICondition";
        /// <summary>墨静外设
        /// 本场比赛被认定进攻模式后对方开出远射扑救时，有一定概率强制将球从对方第一个扑出的守门员手中断出。高亮显示技能</summary>
        public const string SaveBallWhenLongShootBeforeAICondition = "SaveBallWhenLongShootBeforeAICondition";
        /// <summary>墨静进化
        /// 本场比赛被认定进攻模式后对方开出低射且低射球方向没有被守住时，有一定概率强制将球从对方第一个扑出的守门员手中断出。高亮显示技能</summary>
        public const string SaveBallWhenLowShootBeforeAICondition = "SaveBallWhenLowShootBeforeAICondition";
        /// <summary>墨静贴门
        /// 本次被拦截方向射门球对方球员已射出，有一定概率强制守门员向对方射门方向断球。</summary>
        public const string InterceptByOtherAICondition = "InterceptByOtherAICondition";
        /// <summary>约束消费
        /// 本方做出单极时，有一定概率强制死盯。高亮显示技能</summary>
        public const string RestraintConsumptionBloodAICondition = "RestraintConsumptionBloodAICondition";
        /// <summary>缚紧时限
        /// 本场比赛被认定防守模式且扑救动作有一定概率强制缚紧时限。</summary>
        public const string GoalKeeperOneOnOneAICondition = "GoalKeeperOneOnOneAICondition";

        /// <summary>扫地前卫
        /// 本场比赛被认定防守模式且纸笔动作时有一定概率强制单极时限。</summary>
        public const string GoalKeeperBackBloodAICondition = "GoalKeeperBackBloodAICondition";
        /// <summary>负重进化
        /// 本场比赛被认定防守模式时，守门员选择断球没有断成，有一定概率强制单极时限。高亮显示技能</summary>
        public const string GoalKeeperBloodBarUpgradeAICondition = "GoalKeeperBloodBarUpgradeAICondition";
        /// <summary>跳脱移植
        /// 本场比赛被认定防守模式时，守门员选择断球成功，有一定概率强制缚紧时限。高亮显示技能</summary>
        public const string GoalKeeperSingleBuckleBloodAICondition = "GoalKeeperSingleBuckleBloodAICondition";
        /// <summary>缚帝时限
        /// 本场比赛因时限而失球，之后防守模式有一定概率强制提升指标。高亮显示技能</summary>
        public const string GoalKeeperImproveAbilityAfterGoalAICondition = "GoalKeeperImproveAbilityAfterGoalAICondition";
        /// <summary>归途阻碍
        /// 本场比赛因死盯而失球，之后防守模式有一定概率强制提升指标。高亮显示技能</summary>
        public const string GoalKeeperAttackKickAICondition = "GoalKeeperAttackKickAICondition";
        /// <summary>专人监督
        /// 本次死盯失败时有一定概率强制断球。</summary>
        public const string GoalKeeperBoxingBallAICondition = "GoalKeeperBoxingBallAICondition";

        //其他技能
        /// <summary>钢铁意念外设
        /// 当你顶球时，有一定概率强制打门。高亮显示技能</summary>
        public const string HeadingShootAICondition = "HeadingShootAICondition";
        /// <summary>点球大危机
        /// 对方前场犯规且犯规位置在本方禁区内时，有一定概率由本方开出点球。高亮显示技能</summary>
        public const string PenaltyKickAICondition = "PenaltyKickAICondition";
        /// <summary>背后头球
        /// 你顶球后球判进，有一定概率让失球方开出球门球。高亮显示技能</summary>
        public const string BeheadedAICondition = "BeheadedAICondition";
        /// <summary>护球内切
        /// 你持球时有一定概率打出内切射门。高亮显示技能</summary>
        public const string CutInsideAICondition = "CutInsideAICondition";
        /// <summary>回撤支点
        /// 你在边路做出长传决策时，有一定概率强制向中路回撤做出短传。高亮显示技能</summary>
        public const string BottomPassToCenterAICondition = "BottomPassToCenterAICondition";
        /// <summary>外设衍生
        /// 当你盘带中未做过任何过人自期望会强制过人或做传射。高亮显示技能</summary>
        public const string DribbleRemoveDebuffAICondition = "DribbleRemoveDebuffAICondition";
        /// <summary>必杀外设
        /// 进攻时，本方球员外设状态下有一定概率强制一脚出球。高亮显示技能</summary>
        public const string PercentageScoreAICondition = "PercentageScoreAICondition";
        /// <summary>强制拉扯
        /// 进攻时，本方球员拥有拉扯技能，有一定概率强制轻微碰撞。高亮显示技能</summary>
        public const string PhysicalConfrontationAICondition = "PhysicalConfrontationAICondition";
        /// <summary>被气势压倒
        /// 对比时气势高的一方角球出角，有一定概率被强制压倒。高亮显示技能</summary>
        public const string ParticipateInHeaderDefenseAICondition = "ParticipateInHeaderDefenseAICondition";
        /// <summary>终结推进外设
        /// 射门时，射门点靠近我方龙门且射门方向不好防守，有一定概率强制射门方向变为上或下边路。高亮显示技能</summary>
        public const string AppearInBlookWhenShootAICondition = "AppearInBlookWhenShootAICondition";
        /// <summary>控球能量处理
        /// 传球时，传球方向是横传偏回传方向，如果能成功拦截有一定概率强制传球。被拦截后可以输出控制哦</summary>
        public const string DropPassAICondition = "DropPassAICondition";
        /// <summary>守反进攻
        /// 当你守门员死盯且死盯持球球员在插入反击区前，有一定概率对其强制死盯。高亮显示技能</summary>
        public const string ScorpionSaveAICondition = "ScorpionSaveAICondition";

        private PassiveName()
        {
        }
    }

    public sealed class ExeName
    {
        private ExeName()
        {
        }
    }

}
