/*
 * A tab button for one prize pool of a turntable board. loadData labels it with the pool's
 * one-based number and shows a lock marker if asked; a click asks the board to load that pool.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PRIVORATurntableBtn : MonoBehaviour {

    [SerializeField]
    protected Button Button_;
    [SerializeField]
    private Text text;
    [SerializeField]
    private Image BgImg;
    [SerializeField]
    private GameObject suoImg;
    int index_;
    PRIVORATurntableBoard turntableBoard_;
    [SerializeField]
    protected Sprite[] selectSpriteBtn_;
    // Use this for initialization
    void Start()
    {
        Button_.onClick.AddListener(OnClick);
    }

    public void loadData(int index, PRIVORATurntableBoard Board,bool isSuo)
    {
        index_ = index;
        text.text = DFCI.DFClocalize("奖池") + (index+1);
        turntableBoard_ = Board;
        suoImg.gameObject.SetActive(isSuo);
    }

    void OnClick()
    {
        turntableBoard_.loadItemInfo(index_);
    }

    public void SetBgImg(int index)
    {
        // Element 0 is the selected sprite and element 1 the unselected one, so the array needs at
        // least two entries.
        BgImg.sprite = index_ == index ? selectSpriteBtn_[0] : selectSpriteBtn_[1];
    }
}
