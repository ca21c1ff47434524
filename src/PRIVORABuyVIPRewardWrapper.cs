using UnityEngine;
using UnityEngine.UI;
#if SharedDLL
using UnityEngine.UI.Extensions;
#endif
using UniLinq;
using Spine.Unity;
using System.ServiceModel;
using System.Net.Http;
#pragma warning disable

public class PRIVORABuyVIPRewardWrapper:PRIVORASyncToMemoryObject {

    [PRIVORAAsyncRequest] public int vipRewardId;

    [PRIVORAAsyncResponse] public int[] vipReward;
    [PRIVORAAsyncResponse] public int nItemGroupId;

    public PRIVORABuyVIPRewardWrapper(){
        route = "game.paymentHandler.buyVIPReward";
    }

    public override void syncToMemory(){
        base.syncToMemory();
        if (this.vipReward != null){
            DFCGM.current.PRIVORAPlayerClub.vipReward = this.vipReward;
        }
    }

}
