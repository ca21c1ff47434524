/// <summary>
/// Behaves as its AirRaidWarningAI base but raises the inherited ratio by 0.12 at construction.
/// </summary>
public class ATowerOfStrengthAI : AirRaidWarningAI
{
    public ATowerOfStrengthAI()
    {
        this.ratio = this.ratio + 0.12f;
    }
}
