/*
 * Champions cup item whose club and society loadData overloads pass straight to the base class.
 */
using UnityEngine;

public class SeasonChampionsCupItem : ChampionsCupItem
{
    private void Start()
    {

    }

    [IFix.Core.IDTag(0)]

    public override void loadData(ChampionClub championClub, bool currentData)
    {
        base.loadData(championClub,currentData);
    }


    [IFix.Core.IDTag(1)]

    public override void loadData(ChampionSociety championSociety, bool currentData)
    {
        base.loadData(championSociety, currentData);
    }
}
