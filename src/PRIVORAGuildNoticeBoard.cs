/*
 * Popup that shows a notice text: Load sets the text and hooks the close button, and the close
 * button plays a click sound and closes this board.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAGuildNoticeBoard : PRIVORAMaskBehaviour {

    [SerializeField]
    protected Button close_;

    [SerializeField]
    protected Text content_;

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="info"></param>
    public void Load(string info)
    {
        close_.onClick.AddListener(click);
        content_.text = info;
    }
    private void click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        this.transform.PRIVORAClose();
    }
}
