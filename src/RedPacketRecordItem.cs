/*
 * Shows one entry in the red packet history list. On click, it fetches that packet's open records
 * from the server and opens RedPacketRecordDetailBoard with them.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 红包记录Item
/// </summary>
public class RedPacketRecordItem : MonoBehaviour {

    [SerializeField]
    protected GameObject Luck_;
    [SerializeField]
    protected BillboardShow BillboardShow_;
    [SerializeField]
    protected Text ClubName_; //红包发送的公会名字
    [SerializeField]
    protected Button BtnItem_; //点击进入红包明细查看详情

    private RedPackRecord redPackRecord_;

    /// <summary>
    /// Guards against overlapping requests: a click during a running fetch returns at once, though
    /// the click sound still plays.
    /// </summary>
    private bool isExe = false;

    private void Start()
    {
        BtnItem_.onClick.AddListener(OnItemClick);
    }

    /// <summary>
	/// 加载item信息
	/// </summary>
	/// <param name="redPackRecord">红包记录</param>
    public void loadData(RedPackRecord redPackRecord) {
        redPackRecord_ = redPackRecord;
        //找到活动红包的类型然后显示lucky标志
        Luck_.SetActive(redPackRecord_.type == 1);
        BillboardShow_.Show(redPackRecord_.content, 130);
        ClubName_.text = redPackRecord_.sendClubName;
    }

    private void OnItemClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(IEItemClick());
    }

    //根据记录查看详细信息
    IEnumerator IEItemClick()
    {
        if (isExe)
            yield break;
        isExe = true;
        var cmd = new GetRecordsByRedPackIdWrapper();
        cmd.redPackId = redPackRecord_.redPackId;
        yield return StartCoroutine(cmd.sync());
        if (cmd.hasServerError)
        {
            // Cleared on error too, so a later click can retry.
            isExe = false;
            yield break;
        }
            
        cmd.syncToMemory();
        // Cleared before the board opens, so the entry can be clicked again once the detail board
        // is shown.
        isExe = false;
        CMM.current.ui.show<RedPacketRecordDetailBoard>().LoadData(redPackRecord_, cmd.redPackOpenRecords);
    }
}
