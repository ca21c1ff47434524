/*
 * One selectable tier button. loadDate shows the multiplier and either the diamond cost or a free
 * label, and rush toggles the selection frame. A tap passes the stored index back to the parent
 * GoldedAwardsRote.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoldedAwardsRoteItem : MonoBehaviour {
    /// <summary>
    /// 点击的按钮
    /// </summary>
    protected Button button_;
	//选中框组件
	[SerializeField]
	protected GameObject select_;
	//倍率部分
	[SerializeField]
	public Text rote_;
	//价格部分
	[SerializeField]
	public Text cost_;
	[SerializeField]
	protected Text freeText_;

    [SerializeField]
    protected GameObject diamondObj_;

	//调用GoldedAwardsRote
	private GoldedAwardsRote goldedAwardsRote_;
	private GoldenRote goldenRote_;

	//item的下标
	private int index_;
    private void Awake()
    {
        // The frame starts hidden, so only the tier the parent highlights with rush(true) shows
        // it.
        select_.gameObject.SetActive(false);
    }

    // Use this for initialization
    void Start () {
		button_ = GetComponent<Button>();
		button_.onClick.AddListener (click);

		goldedAwardsRote_ = GetComponentInParent<GoldedAwardsRote>();

	}
	void click(){
		CMM.current.playSoundEffect ("Audio/hitButton");
		goldedAwardsRote_.loadDate (index_);
	}

	public void rush(bool isShow){
		select_.SetActive (isShow);
	}

	public void loadDate(int index){
		index_= index;
		goldenRote_ = CCEntityFactory.create<GoldenRote> (index);
		rote_.text = string.Format ("{0}倍",goldenRote_.rote);

	    // A cost of 0 hides the diamond icon and shows the free text in place of a price.
	    if (goldenRote_.cost == 0)
	    {
	        diamondObj_.SetActive(false);
	        freeText_.gameObject.SetActive(true);
	    }
	    else
	    {
	        diamondObj_.SetActive(true);
	        freeText_.gameObject.SetActive(false);
	        cost_.text = goldenRote_.cost.ToString();
	    }
	}
}
