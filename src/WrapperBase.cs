/// <summary>
/// Activity ids the activity wrappers send; each equals its ActiveType value.
/// </summary>
public class WrapperBase
{
    public const int EVERY_DAY_RECHARGE_REACH = (int)ActiveType.EveryDayRecharge;
    public const int EVERY_DAY_LEVELUP_ACCUMULATED = (int)ActiveType.LevelUpAward;
    public const int EVERY_DAY_GET_OUT_GOLD_CARD = (int)ActiveType.GoldCardOutAward;
}
