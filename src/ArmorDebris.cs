/// <summary>
/// Item describing armor debris through its consumption costs and enchantment number, tagged
/// ArmorDebris on construction.
/// </summary>
public class ArmorDebris : Item{
    [CCTableCol]public int consumeNumber;
    [CCTableCol]public int consumeMoney;
    [CCTableCol]public int enchantmentNumber;
    public ArmorDebris():base(){
        type=ClassType.ArmorDebris;
    }



}
