/*
 * Fills one claimer row in the red packet detail list, and shows the best-luck mark only when the
 * record's isBest is 1 and the caller's allShow flag is true.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 红包记录详情Item
/// </summary>
public class RedPacketRecordDetailItem : MonoBehaviour {

	[SerializeField]
	protected GameObject Best_;
    [SerializeField]
    protected Text ClubName_;
    [SerializeField]
    protected Text Num_; //钻石个数

    /// <summary>
	/// 加载item信息
	/// </summary>
	/// <param name="redPackOpenRecord">红包的领取记录</param>
    /// <param name="allShow">红包全部领完时才展示最佳手气信息</param>
    public void loadData(RedPackOpenRecord redPackOpenRecord, bool allShow) {
        Best_.gameObject.SetActive(redPackOpenRecord.isBest == 1 && allShow);
        ClubName_.text = redPackOpenRecord.clubName;
        Num_.text = redPackOpenRecord.diamond.ToString();
    }

}
