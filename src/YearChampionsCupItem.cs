/*
 * A champions cup item that hides its cupNew_ marker at Start and passes all loading to the base
 * class.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJson;

public class YearChampionsCupItem : ChampionsCupItem
{
    void Start()
    {
        cupNew_.gameObject.SetActive(false);
    }

    /// <summary>
    /// 加载俱乐部杯子数据
    /// </summary> 
    public override void loadData(ChampionClub championClub, bool currentData)
    {
        // Club and society data both pass through unchanged.
        base.loadData(championClub, currentData);
    }

    public override void loadData(ChampionSociety championSociety, bool currentData)
    {
        base.loadData(championSociety, currentData);
    }
}
