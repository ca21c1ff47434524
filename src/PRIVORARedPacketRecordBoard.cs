/*
 * Lists the player club's red-pack history. On Start it requests the club's records, fills three
 * totals, then adds one item per record under contentTrans_. Each item can open that pack's detail
 * board.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORARedPacketRecordBoard : PRIVORAMaskBehaviour {

    [SerializeField]
    protected Button closeButton_;
    [SerializeField]
    protected Text totalDiamond_;
    [SerializeField]
    protected Text packNum_;
    [SerializeField]
    protected Text best_;
    [SerializeField]
    protected RectTransform contentTrans_;


    void Start() {
        closeButton_.onClick.AddListener(OnCloseClick);
        StartCoroutine(Load());
    }

    IEnumerator Load() {
        PRIVORAGetRecordsByClubIdWrapper privoraGetRecordsByClubIdWrapper = new PRIVORAGetRecordsByClubIdWrapper();
        privoraGetRecordsByClubIdWrapper.clubId = DFCGM.current.PRIVORAPlayerClub.id;
        yield return StartCoroutine(privoraGetRecordsByClubIdWrapper.sync());
        // On a server error the board keeps whatever text and children it already had.
        if (privoraGetRecordsByClubIdWrapper.hasServerError) {
            yield break;
        }
        privoraGetRecordsByClubIdWrapper.syncToMemory();
        // The totals are written only when extra came back; otherwise the labels keep their prefab
        // text.
        if (privoraGetRecordsByClubIdWrapper.extra != null) {
            totalDiamond_.text = privoraGetRecordsByClubIdWrapper.extra.totalDiamond.ToString();
            packNum_.text = privoraGetRecordsByClubIdWrapper.extra.redPackCount.ToString();
            best_.text = privoraGetRecordsByClubIdWrapper.extra.bestCount.ToString();
        }
        // Old items are cleared before new ones are added, even when no records came back, so an
        // empty result shows an empty list.
        UIDFCExtend.PRIVORARemoveAllChildren(contentTrans_);
        if (privoraGetRecordsByClubIdWrapper.redPackRecords != null) {
            for (int i = 0, len = privoraGetRecordsByClubIdWrapper.redPackRecords.Length; i < len; i++) {
                PRIVORARedPackRecord redPackRecord = privoraGetRecordsByClubIdWrapper.redPackRecords[i];
                CMM.current.ui.show<PRIVORARedPacketRecordItem>("Prefabs/UI/RedPacket/", contentTrans_).loadData(redPackRecord);
                // Waits one frame per item, so a long list is built across several frames.
                yield return null;
            }
        }
    }

    void OnCloseClick() {
        CMM.current.playSoundEffect("Audio/hitButton");
        UIDFCExtend.PRIVORAClose(transform, true);
    }
}
