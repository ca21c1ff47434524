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

public class PRIVORAGetTransIdForAndroidDQD:PRIVORASyncToMemoryObject {

    [PRIVORAAsyncRequest] public string rechargeId;
    [PRIVORAAsyncRequest] public int giveClubId;
    [PRIVORAAsyncRequest] public int giveClubAreaId;
   
    [PRIVORAAsyncResponse] public float amount;
    [PRIVORAAsyncResponse] public string oursTransId;
    [PRIVORAAsyncResponse] public string appId;
    [PRIVORAAsyncResponse] public int exchangeType;

    public PRIVORAGetTransIdForAndroidDQD(){
        route = "game.paymentHandler.getTransIdForAndroidDQD";
    }

}
