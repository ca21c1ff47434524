/*
 * Shows one card in a sell list and lets the player mark it for sale. loadData fills the visuals
 * and keeps the shared price record, and each click flips that record's isSell flag and reports
 * the signed price change to the parent TacticianSellCardBoard.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TacticianSellCardItem : MonoBehaviour
{
	//卡牌品质头像
	[SerializeField]
	protected Image qualityAvatar_;

	//卡牌名称
	[SerializeField]
	protected Text nameText_;

	//卡牌头像
	[SerializeField]
	protected Image avatarImage_;

	//卡牌的按钮
	[SerializeField]
	protected Button cardBtn_;

	//卡牌cost值显示
	[SerializeField]
	protected Text costText_;

	//选中出售卡牌
	public Image selectImage_;

	//卡牌是否可以出售
	private bool isCanSell_;

	//回售卡牌数据
	private Card card_;

	//回售卡牌信息
	private TacticianSellCards tacticianCardPrices_;


	void Awake()
	{
		// The listener is added once in Awake, so calling loadData again does not stack click
		// handlers.
		cardBtn_.onClick.AddListener(cardClick);
	}


	/// <summary>
	/// 设置数据
	/// </summary>
	/// <param name="card">卡牌数据</param>
	/// <param name="tacticianCardPrices">回售卡牌信息</param>
	/// <param name="isCanSell">是否可以出售</param>
	public void loadData(Card card,TacticianSellCards tacticianCardPrices, bool isCanSell)
	{
		card_ = card;
		tacticianCardPrices_ = tacticianCardPrices;
		nameText_.text = card.name;
        isCanSell_ = isCanSell;
		avatarImage_.sprite = CMM.current.ui.createSprite(ClassType.Card, card.resId);
		// Unsellable cards are dimmed here, and clicking them only shows a message.
		if (!isCanSell_) {
			avatarImage_.color = Color.gray;
            qualityAvatar_.color = Color.gray;
		}
        //卡牌的品质贴图
        int rank = GM.current.playerClub.getCardFIFAAbility(card, true);
		qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, rank);
		costText_.text = tacticianCardPrices_.cardPrice.ToString();
	}

	//点击卡牌按钮
	private void cardClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		if (isCanSell_) {
            // Selecting adds cardPrice and deselecting subtracts it: with a price of 50, the board
            // gets +50 and then -50, so its total returns to the start.
            if (tacticianCardPrices_.isSell == false) {
				tacticianCardPrices_.isSell = true;
				showMoney(tacticianCardPrices_.cardPrice);
            }
            else {
				tacticianCardPrices_.isSell = false;
				showMoney(-tacticianCardPrices_.cardPrice);
			}
			selectImage_.gameObject.SetActive(tacticianCardPrices_.isSell);
		}
		else {
			CMM.current.ui.showSingletonMessage(l.localize("移出阵容后可出售"), 1.5f);
		}
	}

    //显示钱的变化
    private void showMoney(int money)
    {
		// This needs a TacticianSellCardBoard on this object or one of its ancestors.
		GetComponentInParent<TacticianSellCardBoard>().ShowSellMoneyText(money);
    }
}
