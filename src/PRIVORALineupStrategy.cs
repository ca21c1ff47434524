/// <summary>
/// Table row for a lineup strategy: a title, a memo, a step count and up to three step texts with
/// icons.
/// </summary>
public class PRIVORALineupStrategy : PRIVORATableEnity
{
    [PRIVORATableCol] public string title;
    [PRIVORATableCol] public string memo;
    [PRIVORATableCol] public int totalStep;
    [PRIVORATableCol] public string step1;
    [PRIVORATableCol] public int icon1;
    [PRIVORATableCol] public string step2;
    [PRIVORATableCol] public int icon2;
    [PRIVORATableCol] public string step3;
    [PRIVORATableCol] public int icon3;

    /// <summary>
    /// Index 0 gives step1 and 1 gives step2. Any other value, whether negative, 2 or more, gives
    /// step3, and totalStep is not checked.
    /// </summary>
    public string step(int index)
    {
        if (index == 0)
        {
            return step1;
        }
        else if (index == 1)
        {
            return step2;
        }
        else
        {
            return step3;
        }
    }

    /// <summary>
    /// Uses the same mapping as step: 0 gives icon1, 1 gives icon2 and every other index gives
    /// icon3.
    /// </summary>
    public int icon(int index)
    {
        if (index == 0)
        {
            return icon1;
        }
        else if (index == 1)
        {
            return icon2;
        }
        else
        {
            return icon3;
        }
    }
}
