/*
 * Shows one red pack's sender, text, date, total diamonds and opened/total packet count, then
 * lists each open record. One LoadData overload takes a record-list entry and the other a full
 * pack; both fill the same labels and start the same list coroutine.
 */
using IFix.Core;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORARedPacketRecordDetailBoard : PRIVORAMaskBehaviour {

    [SerializeField]
    protected Button closeButton_;
    [SerializeField]
    protected Text sendName_;
    [SerializeField]
    protected Text createTime_;
    [SerializeField]
    protected Text word_;
    [SerializeField]
    protected Text totalDiamond_;
    [SerializeField]
    protected Text packNum_;
    [SerializeField]
    protected RectTransform contentTrans_;

    void Awake() {
        closeButton_.onClick.AddListener(OnCloseClick);
    }

    [IDTag(1)]
    public void LoadData(PRIVORARedPackRecord redPackRecord, PRIVORARedPackOpenRecord[] redPackOpenRecords) {
        sendName_.text = string.Format("{0}的红包", redPackRecord.sendClubName);
        word_.text = redPackRecord.content;
        // createTime is shown as year-month-day with no time part.
        createTime_.text = redPackRecord.createTime.ToString("yyyy-MM-dd");
        totalDiamond_.text = redPackRecord.totalDiamond.ToString();
        // Counts opened records against packetNumber; for example, 3 records in a 5-packet pack
        // give 红包（3/5）.
        packNum_.text = string.Format("红包（{0}/{1}）", redPackOpenRecords.Length, redPackRecord.packetNumber);

        StartCoroutine(IELoadData(redPackOpenRecords, redPackRecord.packetNumber));
    }

    [IDTag(0)]
    public void LoadData(PRIVORARedPack redPack, PRIVORARedPackOpenRecord[] redPackOpenRecords) {
        sendName_.text = string.Format("{0}的红包", redPack.sendClubName);
        word_.text = redPack.content;
        createTime_.text = redPack.createTime.ToString("yyyy-MM-dd");
        totalDiamond_.text = redPack.totalDiamond.ToString();
        packNum_.text = string.Format("红包（{0}/{1}）", redPackOpenRecords.Length, redPack.packetNumber);

        StartCoroutine(IELoadData(redPackOpenRecords, redPack.packetNumber));
    }

    /// <summary>
    /// Clears the list, then adds one item per record, one frame apart. allShow is true only when
    /// the record count equals packetNumber, for example 5 of 5, so the best mark stays hidden
    /// while any packet is left.
    /// </summary>
    IEnumerator IELoadData(PRIVORARedPackOpenRecord[] redPackOpenRecords, int packetNumber) {
        UIDFCExtend.PRIVORARemoveAllChildren(contentTrans_);

        for (int i = 0; i < redPackOpenRecords.Length; i++) {
            PRIVORARedPackOpenRecord redPackOpenRecord = redPackOpenRecords[i];
            CMM.current.ui.show<PRIVORARedPacketRecordDetailItem>("Prefabs/UI/RedPacket/", contentTrans_).loadData(redPackOpenRecord, redPackOpenRecords.Length == packetNumber);
            yield return null;
        }
    }

    void OnCloseClick() {
        CMM.current.playSoundEffect("Audio/hitButton");

        UIDFCExtend.PRIVORAClose(transform, true);
    }
}
