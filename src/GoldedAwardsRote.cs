/*
 * Lets the player pick a golden-ball multiplier tier and buy it with diamonds. Start gives each
 * child GoldedAwardsRoteItem a 1-based index and selects the first. A tapped item calls loadDate,
 * which moves the highlight and updates the rate text. Confirming checks diamonds and asks for
 * confirmation. It then sends the chosen id, refreshes the parent GoldenAwardsBoard and closes.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GoldedAwardsRote : MonoBehaviour {
	//确定按钮
	[SerializeField]
	protected Button sureBtn_;
	//倍率数值
	[SerializeField]
	protected Text rateValueText_;
	//单倍率数值
	[SerializeField]
	protected Text signleRateText_;
	//倍率Item
	[SerializeField]
	protected GoldedAwardsRoteItem[] goldedAwardsRoteItems_;
    
    
    /// <summary>
    /// 黄金配置
    /// </summary>
	private GoldenRote goldenRote_;
    /// <summary>
    /// 黄金配置的item
    /// </summary>
    private GoldedAwardsRoteItem goldedAwardsRoteItem_;




	private void Start () {
		//获取配置表
		GoldenRote[] goldenRoteEntity = CCEntityFactory.createBySource<GoldenRote> ();

		sureBtn_.onClick.AddListener (sureClick);

		//获取倍率item
		goldedAwardsRoteItems_ = GetComponentsInChildren<GoldedAwardsRoteItem> ();
		for (int i = 0; i < goldedAwardsRoteItems_.Length; i++) {
			goldedAwardsRoteItems_ [i].loadDate (i+1);
		}

		goldedAwardsRoteItem_= goldedAwardsRoteItems_[0];
		goldenRote_ = goldenRoteEntity[0];
		rateValueText_.gameObject.SetActive (false);
		signleRateText_.gameObject.SetActive (true);
		//按钮高亮
		goldedAwardsRoteItem_.rush(true);
	}
	//刷新
	public void loadDate(int index){
		//按钮不高亮
		goldedAwardsRoteItem_.rush(false);

		goldenRote_ = CCEntityFactory.create<GoldenRote> (index);

		goldedAwardsRoteItem_ = goldedAwardsRoteItems_ [index-1];
		//按钮高亮
		goldedAwardsRoteItem_.rush(true);

		// rateValue is a multiplier shown as its excess percent, e.g. 1.2 gives 20%. A rateValue
		// of exactly 1 shows the single-rate text instead.
		rateValueText_.text = string.Format(l.localize("{0}%"),((goldenRote_.rateValue -1)*100));
		if (goldenRote_.rateValue - 1== 0) {
			rateValueText_.gameObject.SetActive (false);
			signleRateText_.gameObject.SetActive (true);
		} 
		else {
			rateValueText_.gameObject.SetActive (true);
			signleRateText_.gameObject.SetActive (false);
		}
	}

	//确定按钮的点击
	void sureClick(){
		StartCoroutine (OnSureClick());

	}

	IEnumerator OnSureClick(){
		//金券不足的提示
		if (GM.current.playerClub.diamond < goldenRote_.cost) {
			CMM.current.ui.show<CurrencyNotEnough>().loadData(ClassType.Diamond,"钻石不足！前往充值？");
			yield break;
		}
		// The two prompts differ only in whether the strength bonus percent is added, using the
		// same rateValue-1 check as loadDate.
		if (goldenRote_.rateValue - 1 == 0) {
			CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/", 
				string.Format(l.localize("你要花费{0}钻石提升{1}倍金球吗?"),
					goldenRote_.cost, 
					goldenRote_.rote), "").OnConfirm = () => StartCoroutine(OnGoldenRoteClick());
		} else {
			CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/", 
				string.Format(l.localize("你要花费{0}钻石提升{1}倍金球吗?\n(购买后提升自身球队综合实力<color=red>{2}%</color>)"),
					goldenRote_.cost, 
					goldenRote_.rote,
					(goldenRote_.rateValue -1 )*100), "").OnConfirm = () => StartCoroutine(OnGoldenRoteClick());
		}
	}
	IEnumerator OnGoldenRoteClick(){
		// The club's id is updated locally before the request is sent. onSpin on the parent board
		// runs only after a successful sync, and the close waits for the end of the frame.
		GM.current.playerClub.goldenAwardsRoteId = goldenRote_.id;//钻石购买的黄金比例
		var setGoldRoteWrapper = new GFDataCenter.setGoldRoteWrapper();
		setGoldRoteWrapper.goldenAwardsRoteId = goldenRote_.id;//钻石购买的黄金比例
		yield return StartCoroutine(setGoldRoteWrapper.sync());
		if (setGoldRoteWrapper.hasServerError) {
			yield break;
		}
		setGoldRoteWrapper.syncToMemory();
		//点击成功后进行的刷新
		GetComponentInParent<GoldenAwardsBoard>().onSpin();
        yield return new WaitForEndOfFrame();
        transform.CCClose(true);
    }

}
