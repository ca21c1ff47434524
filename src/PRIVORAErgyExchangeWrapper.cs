/*
 * Sync objects for the energy server calls. The exchange and purchase-count requests set their
 * route in the constructor, while the add-energy wrapper sets none here. After its base sync, the
 * add-energy wrapper copies energyTime into the player club, where the energy controller's
 * countdown reads it.
 */
using UnityEngine;
using System;

public class PRIVORAClubAddEneryWrapper : PRIVORASyncToMemoryObject
{				
	[PRIVORAAsyncResponse]
	public DateTime energyTime = PRIVORAObj.default_time;


	public override void syncToMemory ()
	{
		base.syncToMemory ();
		
		DFCGM.current.PRIVORAPlayerClub.energyTime = this.energyTime;
	}
}

/// <summary>
/// 体力兑换
/// </summary>
public class PRIVORAEnergyExchangeWrapper : PRIVORASyncToMemoryObject
{
	public PRIVORAEnergyExchangeWrapper()
	{
		route = "game.playerHandler.diamondBuyEnergy";
	}

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

/// <summary>
/// 获取今日体力兑换次数
/// </summary>
public class PRIVORAGetBuyEnergyNumbers : PRIVORASyncToMemoryObject
{
    public PRIVORAGetBuyEnergyNumbers()
    {
        route = "game.playerHandler.getBuyEnergyNumbers";
    }

    [PRIVORAAsyncResponse]
    public int energyBuyTimes;

    public override void syncToMemory()
    {
        base.syncToMemory();

    }
}
