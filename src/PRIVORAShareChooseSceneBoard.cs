/*
 * Wires a share-choice panel: the timeline and friend buttons play a click sound, request a
 * screenshot share with the matching flag and destroy the panel at once, while both close buttons
 * go through UIDFCExtend.PRIVORAClose.
 */
using UnityEngine;
using UnityEngine.UI;


public class PRIVORAShareChooseSceneBoard : MonoBehaviour
{

    //朋友圈分享按钮设定
    // 朋友圈分享
    [SerializeField]
    protected Button timelineButton_;
    // 好友
    [SerializeField]
    protected Button sessionButton_;
    // 最右侧 X
    [SerializeField]
    protected Button closeButton_;
    // 9DIN选择盘 X
    [SerializeField]
    protected Button boardCloseButton_;
    //page
    public GameObject parentBoard_;

    void Start()
    {
        timelineButton_.onClick.AddListener(timelineButton_click);
        sessionButton_.onClick.AddListener(sessionButton_click);
        // The right-side X and the board X share one handler, so both close the panel the same
        // way.
        closeButton_.onClick.AddListener(closeButton_click);
        boardCloseButton_.onClick.AddListener(closeButton_click);
    }

    //朋友圈分享
    void timelineButton_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        DFCIOSShareInfoManager.GetPushImagePathStr(true);
        // The share call runs before DestroyImmediate, so it runs while the panel still exists.
        DestroyImmediate(gameObject);
    }
    //好友分享
    void sessionButton_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        DFCIOSShareInfoManager.GetPushImagePathStr(false);
        DestroyImmediate(gameObject);
    }
    //关闭
    void closeButton_click()
    {
        UIDFCExtend.PRIVORAClose(transform, true);
    }
}
