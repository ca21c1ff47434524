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

public class PRIVORAGetTransIdForQQGame:PRIVORASyncToMemoryObject {

    [PRIVORAAsyncRequest] public string rechargeId;
   
    [PRIVORAAsyncResponse] public string oursTransId;
    [PRIVORAAsyncResponse] public string goodstokenurl;
    [PRIVORAAsyncResponse] public int qqPaySandBox;

    public PRIVORAGetTransIdForQQGame(){
        route = "game.paymentHandler.getTransIdForQQGame";
    }

}
