
/// <summary>
/// Holds a BallerFactorData created through CCEntityFactory during construction.
/// </summary>
public class FactorData
{
    public BallerFactorData baller;

    public FactorData()
    {
        baller = CCEntityFactory.create<BallerFactorData>();
    }
}
