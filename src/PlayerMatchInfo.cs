using System.Collections.Generic;

/// <summary>
/// 玩家比赛信息: the energy the player has spent, by what it was spent on (one count per match
/// played).
/// </summary>
public class PlayerMatchInfo
{
    private readonly Dictionary<GameCommon.GLOBAL.energytype, int> energy_ = new Dictionary<GameCommon.GLOBAL.energytype, int>();

    public void addEnergy(GameCommon.GLOBAL.energytype type)
    {
        int count;
        energy_.TryGetValue(type, out count);
        energy_[type] = count + 1;
    }
}
