/// <summary>
/// Society match reward whose itemGroup getter just returns the inherited itemGroup_ field without
/// building anything.
/// </summary>
public class TacticianReward : SocietyMatchReward
{
    public TacticianReward() { }

    [CCIgnore]
    public override ItemGroup itemGroup
    {
        get
        {
            return this.itemGroup_;
        }
    }
}
