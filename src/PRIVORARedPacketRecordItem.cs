/*
 * One row in the red-pack record list. A click fetches that pack's open records and opens the
 * detail board with the record and those results.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORARedPacketRecordItem : MonoBehaviour {

    [SerializeField]
    protected GameObject luck_;
    [SerializeField]
    protected PRIVORABillboardShow billboardShow_;
    [SerializeField]
    protected Text clubName_;
    [SerializeField]
    protected Button btnItem_;

    private PRIVORARedPackRecord redPackRecord_;


    void Start () {
        btnItem_.onClick.AddListener(OnItemClick);
	}

    public void loadData(PRIVORARedPackRecord redPackRecord) {
        redPackRecord_ = redPackRecord;
        // A type of 1 shows the luck mark; any other type hides it.
        luck_.SetActive(redPackRecord_.type==1);
        billboardShow_.Show(redPackRecord_.content, 130);
        clubName_.text = redPackRecord_.sendClubName;
    }

    void OnItemClick() {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(IEItemClick());
    }

    /// <summary>
    /// Set while a fetch runs, so repeated clicks are ignored until it ends.
    /// </summary>
    bool isExe = false;

    IEnumerator IEItemClick() {
        if (isExe) {
            yield break;
        }
        isExe = true;
        PRIVORAGetRecordsByRedPackIdWrapper privoraGetRecordsByRedPackIdWrapper = new PRIVORAGetRecordsByRedPackIdWrapper();
        privoraGetRecordsByRedPackIdWrapper.redPackId = redPackRecord_.redPackId;
        yield return StartCoroutine(privoraGetRecordsByRedPackIdWrapper.sync());
        if (privoraGetRecordsByRedPackIdWrapper.hasServerError) {
            // Cleared on error as well, so the row can be clicked again.
            isExe = false;
            yield break;
        }
        privoraGetRecordsByRedPackIdWrapper.syncToMemory();
        isExe = false;
        // Uses the PRIVORARedPackRecord overload of LoadData, so the header comes from the list
        // record and not from a fresh pack.
        CMM.current.ui.showPRIVORAScale<PRIVORARedPacketRecordDetailBoard>("Prefabs/UI/RedPacket/").LoadData(redPackRecord_, privoraGetRecordsByRedPackIdWrapper.redPackOpenRecords);
    }
}
