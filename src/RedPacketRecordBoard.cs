/*
 * Loads the player club's red packet history from the server when the board starts. It shows the
 * totals from the response's extra data and lists one RedPacketRecordItem per record. A server
 * error stops loading before the list is cleared.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 红包记录板
/// </summary>
public class RedPacketRecordBoard : CCMaskBehaviour {

    [SerializeField]
    protected Button CloseButton_;
    [SerializeField]
    protected Text TotalDiamond_; // 收到钻石总数量
    [SerializeField]
    protected Text PackNum_;  // 个数
    [SerializeField]
    protected Text Best_;  // 手气最佳
    [SerializeField]
    protected RectTransform contentTrans_;

    // Use this for initialization
    void Start () {
        CloseButton_.onClick.AddListener(OnCloseClick);
        StartCoroutine(Load());
    }

    IEnumerator Load() {
        var cmd = new GetRecordsByClubIdWrapper();
        cmd.clubId = GM.current.playerClub.id;
        yield return StartCoroutine(cmd.sync());
        if (cmd.hasServerError)
            yield break;
        cmd.syncToMemory();
        if (cmd.extra != null) {
            TotalDiamond_.text = cmd.extra.totalDiamond.ToString();
            PackNum_.text = cmd.extra.redPackCount.ToString();
            Best_.text = cmd.extra.bestCount.ToString();
        }

        // Old rows are removed only after a successful response, and a null record list leaves the
        // list empty.
        UIExtend.CCRemoveAllChildren(contentTrans_);
        if (cmd.redPackRecords != null)
        {
            foreach (var record in cmd.redPackRecords)
            {
                CMM.current.ui.show<RedPacketRecordItem>(contentTrans_)
                    .loadData(record);
                // Yields one frame per row, so a long history is built over several frames.
                yield return null;
            }
        }
    } 

    private void OnCloseClick() {
        CMM.current.playSoundEffect("Audio/hitButton");
        UIExtend.CCClose(transform);
    }
}
