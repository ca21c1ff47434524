/// <summary>
/// Gathers string constants under PRIVORAPassiveName, with each value spelled exactly like its
/// identifier, so callers can compare or pass names without typing literals. Because the members
/// are const, the compiler copies each value into every assembly that references it, so changing a
/// value means rebuilding those callers. The nested classes are sealed and have private
/// constructors, so they serve only as containers reached through the type name.
/// </summary>
public sealed class PRIVORAPassiveSkillName
{
    /// <summary>
    /// Reached as PRIVORAPassiveSkillName.PRIVORAPassiveName; its only constructor is private, so
    /// code outside it cannot create an instance, and every field is a const and therefore
    /// implicitly static.
    /// </summary>
    public sealed class PRIVORAPassiveName
    {
        /// <summary>
        /// The identifier and its text match, so nameof on any constant here yields the same string
        /// as its value.
        /// </summary>
        public const string PRIVORAShootingAICondition = "PRIVORAShootingAICondition";

        public const string ShootingInGoalAreaAICondition = "ShootingInGoalAreaAICondition";

        public const string ShootingOutGoalAreaAICondition = "ShootingOutGoalAreaAICondition";

        public const string ShootingFlowAICondition = "ShootingFlowAICondition";

        public const string ShootingOtherGreat5AICondition = "ShootingOtherGreat5AICondition";

        public const string PRIVORAPassingLongAICondition = "PRIVORAPassingLongAICondition";

        public const string PRIVORAPassingShortAICondition = "PRIVORAPassingShortAICondition";

        public const string PassingLongOtherGoalAreaAICondition = "PassingLongOtherGoalAreaAICondition";

        public const string BreakThroughSuccAICondition = "BreakThroughSuccAICondition";

        public const string BreakThroughFailAICondition = "BreakThroughFailAICondition";

        public const string BreakThroughM3Other1AICondition = "BreakThroughM3Other1AICondition";

        public const string InterceptInOtherGoalAreaAICondition = "InterceptInOtherGoalAreaAICondition";

        public const string SinglePoleAICondition = "SinglePoleAICondition";

        /// <summary>
        /// Strings compare by value, so entries must stay distinct; each one here is unique because
        /// it repeats its own unique identifier.
        /// </summary>
        public const string CurrentBallerFreekickAICondition = "CurrentBallerFreekickAICondition";
        public const string CurrentBallerLineBallAICondition = "CurrentBallerLineBallAICondition";
        public const string CurrentBallerCornerKickAICondition = "CurrentBallerCornerKickAICondition";

        #region 防守
        /// <summary>
        /// The region label groups the following entries for editor folding only; it does not
        /// change their values or access.
        /// </summary>
        public const string PRIVORAInterceptOtherBeforeAICondition = "PRIVORAInterceptOtherBeforeAICondition";
        public const string InterceptFrontOtherBeforeAICondition = "InterceptFrontOtherBeforeAICondition";
        public const string InterceptLastDefinderBeforeAICondition = "InterceptLastDefinderBeforeAICondition";
        public const string InterceptFailAfterAICondition = "InterceptFailAfterAICondition";

        public const string PRIVORASaveBallBeforeAICondition = "PRIVORASaveBallBeforeAICondition";


        public const string SaveBallAfterAICondition = "SaveBallAfterAICondition";

        public const string InterceptFWOtherBeforeAICondition = "InterceptFWOtherBeforeAICondition";

        public const string SaveBallWhenOtherPenaltyKickBeforeAICondition = "SaveBallWhenOtherPenaltyKickBeforeAICondition";
        public const string SaveBallWhenOtherFreeKickBeforeAICondition = "SaveBallWhenOtherFreeKickBeforeAICondition";
        public const string SaveBallWhenLongShootBeforeAICondition = "SaveBallWhenLongShootBeforeAICondition";
        public const string SaveBallWhenLowShootBeforeAICondition = "SaveBallWhenLowShootBeforeAICondition";

        public const string PRIVORAInterceptByOtherAICondition = "PRIVORAInterceptByOtherAICondition";



        #endregion

        #region 电脑GK技能
        /// <summary>
        /// Like the region above, this one only folds lines in the editor; these are ordinary
        /// members of the same class.
        /// </summary>
        public const string RestraintConsumptionBloodAICondition = "RestraintConsumptionBloodAICondition";
        public const string GoalKeeperOneOnOneAICondition = "GoalKeeperOneOnOneAICondition";
        public const string GoalKeeperBackBloodAICondition = "GoalKeeperBackBloodAICondition";
        public const string GoalKeeperBloodBarUpgradeAICondition = "GoalKeeperBloodBarUpgradeAICondition";
        public const string GoalKeeperSingleBuckleBloodAICondition = "GoalKeeperSingleBuckleBloodAICondition";
        public const string GoalKeeperImproveAbilityAfterGoalAICondition = "GoalKeeperImproveAbilityAfterGoalAICondition";
        public const string GoalKeeperAttackKickAICondition = "GoalKeeperAttackKickAICondition";
        public const string GoalKeeperBoxingBallAICondition = "GoalKeeperBoxingBallAICondition";
        #endregion
        /// <summary>
        /// Entries after the region end belong to PRIVORAPassiveName just as the grouped ones do.
        /// </summary>
        public const string HeadingShootAICondition = "HeadingShootAICondition";

        public const string PenaltyKickAICondition = "PenaltyKickAICondition";

        public const string BeheadedAICondition = "BeheadedAICondition";

        public const string CutInsideAICondition = "CutInsideAICondition";

        public const string BottomPassToCenterAICondition = "BottomPassToCenterAICondition";

        public const string DribbleRemoveDebuffAICondition = "DribbleRemoveDebuffAICondition";
        public const string PercentageScoreAICondition = "PercentageScoreAICondition";
        public const string PhysicalConfrontationAICondition = "PhysicalConfrontationAICondition";
        public const string ParticipateInHeaderDefenseAICondition = "ParticipateInHeaderDefenseAICondition";
        public const string AppearInBlookWhenShootAICondition = "AppearInBlookWhenShootAICondition";
        public const string DropPassAICondition = "DropPassAICondition";
        public const string ScorpionSaveAICondition = "ScorpionSaveAICondition";

        /// <summary>
        /// A private parameterless constructor stops code outside the class from creating
        /// instances, which none of its const members need.
        /// </summary>
        private PRIVORAPassiveName()
        {
        }
    }
    /// <summary>
    /// Declares no fields, only a private constructor, so it can be named as a type but never
    /// instantiated from outside, and it holds no values.
    /// </summary>
    public sealed class ExeName
    {
        private ExeName()
        {
        }
    }
}
