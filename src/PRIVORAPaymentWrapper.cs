using System;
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

public class PRIVORAPaymentWrapper:PRIVORASyncToMemoryObject {

    [PRIVORAAsyncResponse] public string paymentFirstLargess;
    [PRIVORAAsyncResponse] public int rechargeDiamond = -99;

    [PRIVORAAsyncResponse] public DateTime serverCurrentTime = PRIVORAObj.default_time;  // 服务器现在的时间
    // 月卡到期时间
    [PRIVORAAsyncResponse] public DateTime monthOfCardEndTime = PRIVORAObj.default_time;
    // 特权到期时间
    [PRIVORAAsyncResponse] public DateTime endPayToFreeTime = PRIVORAObj.default_time;

    public PRIVORAPaymentWrapper(){
        route = "game.paymentHandler.getPaymentInfo";
    }

    public override void syncToMemory(){
        base.syncToMemory();
        if (this.paymentFirstLargess != null && this.rechargeDiamond != -99){
            DFCGM.current.PRIVORAPlayerClub.rechargeDiamond = this.rechargeDiamond;
            DFCGM.current.PRIVORAPlayerClub.paymentFirstLargess = this.paymentFirstLargess;
            DFCGM.current.PRIVORAPlayerClub.endPayToFreeTime = this.endPayToFreeTime;
            if (this.serverCurrentTime!=PRIVORAObj.default_time) {
                DFCGM.current.PRIVORAPlayerClub.serverCurrentTime = this.serverCurrentTime;
            }
            if (this.monthOfCardEndTime!=PRIVORAObj.default_time) {
                DFCGM.current.PRIVORAPlayerClub.monthOfCardEndTime = this.monthOfCardEndTime;
            }
            if (this.endPayToFreeTime!=PRIVORAObj.default_time) {
                DFCGM.current.PRIVORAPlayerClub.endPayToFreeTime = this.endPayToFreeTime;
            }
        }
        DFCGM.current.PRIVORAPlayerClub.invokeEventListeners();
    }
}
