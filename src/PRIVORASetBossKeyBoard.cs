/*
 * Settings panel that turns the boss key option on or off. The caller passes saved settings
 * through loadData, which must happen before Start for them to take effect. Start turns the option
 * off when the saved flag is 0. Clicking the boss key button flips the option, its note and the
 * two selection markers. Confirming writes the flag back as 1 or 0, saves it, then closes.
 */
using UnityEngine;
using UnityEngine.UI;

//设置界面 - 老板键界面
public class PRIVORASetBossKeyBoard : PRIVORAMaskBehaviour
{
    #region Control point
    [SerializeField]
    protected Button confirmButton_;

    [SerializeField]
    protected Button bossKeyButton_;

    [SerializeField]
    protected GameObject keyMemo_;

    [SerializeField]
    protected GameObject[] selects;

    /// <summary>
    /// Defaults to on, so without loaded data, or with any saved flag other than 0, the panel
    /// starts enabled.
    /// </summary>
    bool isOpenBossKey = true;
    #endregion

    #region Temporary variable
    private PRIVORASysDiskData privoraSysDiskData_;
    #endregion

    #region Life cycle
    void Awake()
    {
        confirmButton_.onClick.AddListener(confirmClick);
        bossKeyButton_.onClick.AddListener(OnBossKeyClick);
    }

    // Use this for initialization
    void Start()
    {
        if (privoraSysDiskData_ != null)
        {
            if (privoraSysDiskData_.flagOfBossKey == 0)
            {
                isOpenBossKey = false;
                keyMemo_.gameObject.SetActive(false);
            }
        }
        setShowInfo();
    }
    #endregion

    #region Method

    /// <summary>
    /// Bosskey数据
    /// </summary>
    public void loadData(PRIVORASysDiskData privoraSysDiskData)
    {
        privoraSysDiskData_ = privoraSysDiskData;
    }

    /// <summary>
    /// 设置BossKey界面事件
    /// </summary>
    private void OnBossKeyClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        isOpenBossKey = !isOpenBossKey;
        if (isOpenBossKey)
        {
            keyMemo_.gameObject.SetActive(true);
        }
        else
        {
            keyMemo_.gameObject.SetActive(false);
        }
        setShowInfo();
    }

    /// <summary>
    /// 设置点击/关闭bosskey按钮显示
    /// </summary>
    private void setShowInfo() {
        // selects needs at least two entries: the first marks the option on, the second marks it
        // off.
        selects[0].SetActive(isOpenBossKey);
        selects[1].SetActive(!isOpenBossKey);
    }

    //点击确定按钮
    protected void confirmClick()
    {
        if (privoraSysDiskData_ != null)
        {
            if (isOpenBossKey)
            {
                privoraSysDiskData_.flagOfBossKey = 1;
            }
            else
            {
                privoraSysDiskData_.flagOfBossKey = 0;
            }
            // The string given to saveResponse joins channel id, area id and account id with
            // underscores, e.g. 1_2_3.
            string data = string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
            privoraSysDiskData_.saveResponse(data);
        }
        UIDFCExtend.PRIVORAClose(this.transform, true);
    }

    #endregion
}
