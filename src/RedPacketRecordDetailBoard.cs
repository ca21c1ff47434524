/*
 * Shows the details of one red packet: sender, greeting, date, total diamonds, a claimed/total
 * count and one RedPacketRecordDetailItem per open record. Both LoadData overloads fill the same
 * texts, one from a RedPackRecord taken from the history list and one from a RedPack taken from a
 * claim. Each then starts IELoadData, which builds the rows one per frame.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 红包记录详情
/// </summary>
public class RedPacketRecordDetailBoard : CCMaskBehaviour
{
    [SerializeField]
    protected Button CloseButton_;
    [SerializeField]
    protected Text SendName_;  //发红包的人名字
    [SerializeField]
    protected Text CreateTime_;  // 红包创作日期
    [SerializeField]
    protected Text Word_;  //红包祝福语
    [SerializeField]
    protected Text TotalDiamond_;  // 领取钻石总数量
    [SerializeField]
    protected Text PackNum_; // 红包个数
    [SerializeField]
    protected RectTransform contentTrans_;

    private void Awake()
    {
        CloseButton_.onClick.AddListener(OnCloseClick);
    }

    //记录列表进入查看界面
    public void LoadData(RedPackRecord redPackRecord, RedPackOpenRecord[] redPackOpenRecords) {
        SendName_.text = string.Format("{0}的红包", redPackRecord.sendClubName);
        Word_.text = redPackRecord.content;
        CreateTime_.text = redPackRecord.createTime.ToString("yyyy-MM-dd");
        TotalDiamond_.text = redPackRecord.totalDiamond.ToString();
        // Example: 3 open records of a 5-packet red packet show 红包（3/5）.
        PackNum_.text = string.Format("红包（{0}/{1}）", redPackOpenRecords.Length, redPackRecord.packetNumber);
        StartCoroutine(IELoadData(redPackOpenRecords, redPackRecord.packetNumber));
    }

    //一键领取进入查看界面
    public void LoadData(RedPack redPack, RedPackOpenRecord[] redPackOpenRecords)
    {
        SendName_.text = string.Format("{0}的红包", redPack.sendClubName);
        Word_.text = redPack.content;
        CreateTime_.text = redPack.createTime.ToString("yyyy-MM-dd");
        TotalDiamond_.text = redPack.totalDiamond.ToString();
        PackNum_.text = string.Format("红包（{0}/{1}）", redPackOpenRecords.Length, redPack.packetNumber);
        StartCoroutine(IELoadData(redPackOpenRecords, redPack.packetNumber));
    }

    IEnumerator IELoadData(RedPackOpenRecord[] redPackOpenRecords, int packetNumber)
    {
        // Clears rows left from any earlier load before adding new ones.
        UIExtend.CCRemoveAllChildren(contentTrans_);
        int i = 0;
        for (int length = redPackOpenRecords.Length; i < length; i++)
        {
            CMM.current.ui.show<RedPacketRecordDetailItem>(contentTrans_)
                .loadData(redPackOpenRecords[i], redPackOpenRecords.Length == packetNumber);
            yield return null;
        }
    }

    private void OnCloseClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        UIExtend.CCClose(transform);
    }
}
