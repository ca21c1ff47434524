/*
 * Settings panel for choosing between windowed and full-screen display. Saved settings come in
 * through loadData before Start, which sets the toggle group, label and isFullScreen from the
 * saved flag and hides the dropdown. The select button opens the dropdown, and SetPlaceTxt2 closes
 * it and reads the chosen toggle index. Confirming applies the mode to the screen, stores and
 * saves the flag, then closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;

//设置界面 - 分辨率界面
public class PRIVORASetResolutionBoard : PRIVORAMaskBehaviour
{
    #region Control point
    [SerializeField]
    protected Button confirmButton_;

    #region 弹出框屏幕
    [SerializeField]
    protected GameObject togglesBG2_;                                      //背景图片

    [SerializeField]
    protected PRIVORAToggleGroupController toggles2_;                        //单选功能集合

    [SerializeField]
    protected Button selectToggleBtn2_;

    [SerializeField]
    protected Text selectToggleText2_;

    [SerializeField]
    protected GameObject selectToggleBG2_;
    #endregion
    #endregion

    #region Setting
    /// <summary>
    /// Windowed mode always uses this fixed 1920 by 1080 size; full screen only sets
    /// Screen.fullScreen and leaves the resolution as it is.
    /// </summary>
    private bool isFullScreen = false;            //屏幕类型
    private int screenWidth = 1920;               //分辨率
    private int screenHeight = 1080;              //分辨率

    #endregion

    #region Temporary variable
    private PRIVORASysDiskData privoraSysDiskData_;
    #endregion


    #region Life cycle
    void Awake()
    {
        selectToggleBtn2_.onClick.AddListener(selectToggleClick2);
        confirmButton_.onClick.AddListener(confirmClick);
    }

    // Use this for initialization
    void Start()
    {
        if (privoraSysDiskData_ != null)
        {
            if (privoraSysDiskData_.flagOfFullScreen == 0)
            {
                // Toggle index 0 means windowed and 1 means full screen, matching SetPlaceTxt2.
                toggles2_.reFresh(0, 0);
                selectToggleText2_.text = DFCI.DFClocalize("窗 口");
                isFullScreen = false;
            }
            else
            {
                toggles2_.reFresh(1, 0);
                selectToggleText2_.text = DFCI.DFClocalize("全 屏");
                isFullScreen = true;
            }
        }
        else
        {
            // Without saved data the toggle shows windowed, while the label keeps its prefab text
            // and isFullScreen stays false.
            toggles2_.reFresh(0, 0);
        }
        selectToggle2(false);
    }
    #endregion

    #region Method

    /// <summary>
    /// 设置数据
    /// </summary>
    public void loadData(PRIVORASysDiskData privoraSysDiskData)
    {
        privoraSysDiskData_ = privoraSysDiskData;
    }

    #region 私有

    /// <summary>
    /// 点击打开Toggle面板事件
    /// </summary>
    private void selectToggleClick2()
    {
        selectToggle2(true);
    }

    /// <summary>
    /// 弹出Toggle面板
    /// </summary>
    /// <param name="show">显示?</param>
    private void selectToggle2(bool show)
    {
        togglesBG2_.gameObject.SetActive(show);
        selectToggleBG2_.SetActive(show);
    }

    /// <summary>
    /// 设置屏幕模式的Text显示
    /// </summary>
    public void SetPlaceTxt2()
    {
        selectToggle2(false);

        // Any index other than 0 or 1 leaves the label and mode as they were.
        switch (toggles2_.GetToggleIndex())
        {
            case 0:
                selectToggleText2_.text = DFCI.DFClocalize("窗 口");
                isFullScreen = false;
                break;
            case 1:
                selectToggleText2_.text = DFCI.DFClocalize("全 屏");
                isFullScreen = true;
                break;
        }
    }
    #endregion

    //点击确定按钮
    protected void confirmClick()
    {
        if (isFullScreen)
        {
            Screen.fullScreen = true;
        }
        else
        {
            // Passing false both leaves full screen and applies the fixed size in one call.
            Screen.SetResolution(screenWidth, screenHeight, false);
        }
        if (privoraSysDiskData_ != null)
        {
            if (isFullScreen)
            {
                privoraSysDiskData_.flagOfFullScreen = 1;
            }
            else
            {
                privoraSysDiskData_.flagOfFullScreen = 0;
            }
            // The same channel, area and account id string as on the boss key panel is passed to
            // saveResponse.
            string data = string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
            privoraSysDiskData_.saveResponse(data);
        }
        UIDFCExtend.PRIVORAClose(this.transform, true);
    }

    #endregion
}
