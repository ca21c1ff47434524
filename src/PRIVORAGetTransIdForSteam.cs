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

public class PRIVORAGetTransIdForSteam:PRIVORASyncToMemoryObject {

    [PRIVORAAsyncRequest] public string rechargeId;
    [PRIVORAAsyncRequest] public string steamId;
    [PRIVORAAsyncRequest] public string gameLanguage;
   
    [PRIVORAAsyncResponse] public string oursTransId;
    [PRIVORAAsyncResponse] public int orderId;

    public PRIVORAGetTransIdForSteam(){
        route = "game.paymentHandler.getTransIdForSteam";
    }

}
