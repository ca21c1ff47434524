/// <summary>
/// Table row for a worship option: its name, currency and quantity, plus faith experience, energy
/// and money values.
/// </summary>
public class SocietyWorship : CCTableEnity
{
    [CCTableCol]
    public string name;
    [CCTableCol]
    public int currency;
    [CCTableCol]
    public int quantity;
    [CCTableCol]
    public int faithExp;
    [CCTableCol]
    public int energy;
    [CCTableCol]
    public int money;
    [CCTableCol]
    public string memo;
}
