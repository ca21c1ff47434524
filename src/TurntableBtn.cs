/*
 * Drives one pool button on a turntable board. loadData must run before any click, because OnClick
 * hands the stored index to the stored board. It labels the button with the one-based pool number
 * (index 2 shows 3), and when isSuo is set it shows the lock image and tints the background black.
 */
using UnityEngine;
using UnityEngine.UI;

public class TurntableBtn : MonoBehaviour {
    [SerializeField]
    protected Button Button_;
    [SerializeField]
    protected Text text;
    [SerializeField]
    protected Image BgImg;
    [SerializeField]
    protected GameObject suoImg;
    [SerializeField]
    protected Sprite[] selectSpriteBtn_;

    protected int index_;
    protected TurntableBoard turntableBoard_;

    void Start()
    {
        //绑定点击事件
        Button_.onClick.AddListener(OnClick);
    }

    /// <summary>
    /// 加载数据
    /// </summary>
    public virtual void loadData(int index,TurntableBoard Board,bool isSuo)
    {
        index_ = index;
        text.text = "奖池"+(index+1);
        turntableBoard_ = Board;

        suoImg.gameObject.SetActive(isSuo);
        BgImg.color = isSuo? Color.black:Color.white;
    }

    /// <summary>
    /// 点击奖池按钮
    /// </summary>
    protected virtual void OnClick()
    {
        turntableBoard_.loadItemInfo(index_);
    }

    /// <summary>
    /// 修改图片
    /// </summary>
    /// <param name="index"></param>
    public void SetBgImg(int index)
    {
        // Sprite 0 marks the button whose index matches, sprite 1 every other one.
        BgImg.sprite = index_ == index?selectSpriteBtn_[0]: selectSpriteBtn_[1];
    }
}
