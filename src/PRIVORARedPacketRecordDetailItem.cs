/*
 * One row in the red-pack detail list: the club name, the diamonds, and a best mark shown only
 * when the record is best and the caller says all packets are opened.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORARedPacketRecordDetailItem : MonoBehaviour {

    [SerializeField]
    protected GameObject best_;
    [SerializeField]
    protected Text clubName_;
    [SerializeField]
    protected Text num_;



    public void loadData(PRIVORARedPackOpenRecord redPackOpenRecord, bool allShow) {

        best_.gameObject.SetActive(redPackOpenRecord.isBest == 1 && allShow);
        clubName_.text = redPackOpenRecord.clubName;
        num_.text = redPackOpenRecord.diamond.ToString();
    }
}
