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

public class PRIVORAGetTransIdForAndroid360:PRIVORASyncToMemoryObject {

    [PRIVORAAsyncRequest] public string rechargeId;
    [PRIVORAAsyncRequest] public int giveClubId;
    [PRIVORAAsyncRequest] public int giveClubAreaId;
   
    [PRIVORAAsyncResponse] public float amount;
    [PRIVORAAsyncResponse] public string oursTransId;
    [PRIVORAAsyncResponse] public string noticeUrl;
    [PRIVORAAsyncResponse] public string appId;

    public PRIVORAGetTransIdForAndroid360(){
        route = "game.paymentHandler.getTransIdForAndroid360";
    }

}
