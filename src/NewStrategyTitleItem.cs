/*
 * Renders one title tab for a NewStrategyBoard. loadData puts the same text on both the normal and
 * the selected label and records the tab's index. A click plays a sound and asks the board to
 * switch to that index. SetSelectState shows the highlight only when the given index matches this
 * tab's index.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewStrategyTitleItem : CCMaskBehaviour {

    [SerializeField]
    protected Text titleText_;
    [SerializeField]
    protected Text titleSelectText_;
    [SerializeField]
    protected GameObject titleSelect_;
    [SerializeField]
    protected Button btnTitle_;
    private int index_;
    private NewStrategyBoard newStrategyBoard_;
    void Start() {
        btnTitle_.onClick.AddListener(titleClick);
    }
    public void loadData(string data, int index, NewStrategyBoard newStrategyBoard)
    {
        titleText_.text = data;
        titleSelectText_.text = data;
        index_ = index;
        newStrategyBoard_ = newStrategyBoard;
    }
    void titleClick() {
        CMM.current.playSoundEffect("Audio/hitButton");
        newStrategyBoard_.Switch(index_);
    }
    public void SetSelectState(int index) {
        titleSelect_.SetActive(index == index_);
        titleText_.gameObject.SetActive(!(index == index_));
    }
}
