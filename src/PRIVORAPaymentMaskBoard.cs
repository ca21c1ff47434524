using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
#if SharedDLL
using UnityEngine.UI.Extensions;
#endif
using UniLinq;
using Spine.Unity;
#pragma warning disable

public class PRIVORAPaymentMaskBoard:PRIVORAMaskBehaviour {

	[SerializeField]
	protected Button maskButton_;

	public Action OnPaySuccess;
	public Action OnPayFail;

	void Awake () {
		this.maskButton_.onClick.AddListener (this.maskClick);
        this.overTime = 50;
        this.overTime = 100;
	}

    void Start() {
        this.waitTime = 0;
        if (CMM.current.payType == SelleTorPayType.PayWeChat)
        {
            CMM.current.ui.show<PRIVORAWeChatPayQueryBoard>("Prefabs/UI/RechargeDiamond/", this.transform);
        }
    }

    int overTime;

    void OnEnable() {
        this.GetPaymentTransStateCount = 0;
    }

	protected void maskClick () {
	}

    float waitTime;

    void Update() {
        if (CMM.current.isPaymentOver) {
            CMM.current.isPaymentOver = false;
            CMM.current.isPaying = false;
            UnityEngine.Object.DestroyImmediate(this.gameObject);
        }
        this.waitTime += DFCGM.current.deltaTime;
        if (!CMM.current.isPaymentOver && this.waitTime > 1.5f) {
            this.waitTime = 0;
            this.getTransStateFromServer();
        }
    }

    bool isExe;

    void getTransStateFromServer() {
        // 获取transState
        StartCoroutine(getTransStateFromOurServer());
    }

    int GetPaymentTransStateCount;
    IEnumerator getTransStateFromOurServer() {
        if (isExe)
        {
            yield break;
        }
        Debug.Log("PRIVORAPaymentMaskBoard getTransStateFromServer");
        this.isExe = true;
        this.GetPaymentTransStateCount++;
        PRIVORAGetPaymentTransState paymentTransState = new PRIVORAGetPaymentTransState();
        paymentTransState.oursTransId = DFCGM.current.PRIVORAPlayerClub.lastOurTransId;
        yield return StartCoroutine(paymentTransState.sync());
        if (paymentTransState.hasServerError) {
            this.isExe = false;
            CMM.current.isPaymentOver = true;
            yield break;
        }
        if (paymentTransState.transState == 0) {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("付费成功!"), 1.5f);
            paymentTransState.syncToMemory();
            CMM.current.isPaymentOver = true;
            if (this.OnPaySuccess != null) {
                this.OnPaySuccess();
            }
        }else if (paymentTransState.transState == 1) {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("付费失败!"), 1.5f);
            CMM.current.isPaymentOver = true;
            if (this.OnPayFail != null) {
                this.OnPayFail();
            }
        }
        if (this.GetPaymentTransStateCount > this.overTime) {
            CMM.current.isPaymentOver = true;
            if (this.OnPayFail != null) {
                this.OnPayFail();
            }
        }
        this.isExe = false;
        yield return new WaitForEndOfFrame();
    }
}
