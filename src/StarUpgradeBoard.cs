/*
 * Shows a card's star upgrade: plays a sound, shows the card at the previous and current star,
 * pushes the card's new ability and both lineup totals to the server, then fills two attribute
 * tables. Each row is named after a CardStar field, and its second and third children get the
 * values at star-1 and star, to two decimals. loadData expects card.star to already hold the new
 * star.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UniLinq;
using UnityEngine.UI;

public class StarUpgradeBoard : CCMaskBehaviour
{
	[SerializeField]
	private RectTransform grid_;

	[SerializeField]
	private MiniCardDisplayItem cardFrom_;

	[SerializeField]
	private MiniCardDisplayItem cardTo_;

	[SerializeField]
	private RectTransform dataTrans_;

	[SerializeField]
	private RectTransform bodyDataTrans_;


	public void loadData(Card card)
	{
		StartCoroutine(IEloadData(card));

	}


	IEnumerator IEloadData(Card card)
	{

		CMM.current.playSoundEffect("Audio/upgrade");
		cardFrom_.loadData(card, card.steps, (card.star - 1), true);
		cardTo_.loadData(card, card.steps, card.star, true);

		// Both syncs finish, in order, before the tables are filled; a server error in either only
		// skips its syncToMemory.
		yield return StartCoroutine(updateCardAbility(card.id, card.newAbilityValue));
		yield return StartCoroutine(updateLineupAbility());

		//UI数据更新阶段

		//获取阵容信息，显示属性对比


		for (int i = 0; i < dataTrans_.childCount; i++)
		{
			Transform t = dataTrans_.GetChild(i);
			string key = t.name;
			// Goalkeepers show rows from index 5 on, other positions rows 0–4.
			if (card.footballerPosition1.mini() == CardPostionMini.GK)
			{
				t.transform.gameObject.SetActive(i > 4);
			}
			else
			{
				t.transform.gameObject.SetActive(i < 5);
			}

			// card.star is lowered to read the previous star's CardStar entry and then restored,
			// so the card ends unchanged; the match compares typeId with card.id.
			card.star--;
			var lastValue = CCEntityFactory
				.createBySource<CardStar>()
				.FirstOrDefault(a => a.typeId == card.id && a.star == card.star).getValue<float>(key);
			card.star++;
			var newValue = CCEntityFactory
				.createBySource<CardStar>()
				.FirstOrDefault(a => a.typeId == card.id && a.star == card.star).getValue<float>(key);

			t.GetChild(1).GetComponent<Text>().text = string.Format("{0:f2}", lastValue);
			t.GetChild(2).GetComponent<Text>().text = string.Format("{0:f2}", newValue);
		}

		for (int i = 0; i < bodyDataTrans_.childCount; i++)
		{
			Transform t = bodyDataTrans_.GetChild(i);
			string key = t.name;
			//设置相应位置的题本不显示
			if (card.footballerPosition1.mini() == CardPostionMini.GK)
			{
				// Here goalkeepers show rows 0–3 and others rows 0–4; rows named speed or
				// shootStrength are then hidden in every case.
				t.transform.gameObject.SetActive(i < 4);
			}
			else
			{
				t.transform.gameObject.SetActive(i < 5);
			}
			//速度 力量二项不用显示
			if (key.Equals("speed"))
			{
				t.transform.gameObject.SetActive(false);
			}
			else if (key.Equals("shootStrength"))
			{
				t.transform.gameObject.SetActive(false);
			}
			card.star--;
			var lastValue = CCEntityFactory
				.createBySource<CardStar>()
				.FirstOrDefault(a => a.typeId == card.id && a.star == card.star).getValue<float>(key);
			card.star++;
			var newValue = CCEntityFactory
				.createBySource<CardStar>()
				.FirstOrDefault(a => a.typeId == card.id && a.star == card.star).getValue<float>(key);

			t.GetChild(1).GetComponent<Text>().text = string.Format("{0:f2}", lastValue);
			t.GetChild(2).GetComponent<Text>().text = string.Format("{0:f2}", newValue);
		}



	}

	IEnumerator updateCardAbility(int cardId, int cardAbility)
	{
		var wrapper = new UpdateCardAbilityWrapper();
		// Each array holds only this card, so one request updates one card.
		if (wrapper.cardIds == null)
		{
			wrapper.cardIds = new int[1];
		}
		if (wrapper.cardAbilitys == null)
		{
			wrapper.cardAbilitys = new int[1];
		}

		wrapper.cardIds[0] = cardId;

		wrapper.cardAbilitys[0] = cardAbility;

		yield return StartCoroutine(wrapper.sync());
		if (wrapper.hasServerError)
		{
			yield break;
		}
		wrapper.syncToMemory();
	}

	IEnumerator updateLineupAbility( ) {
		
		UpdateLineupAbilityWrapper wrapper = new UpdateLineupAbilityWrapper();
		// Index 1 feeds the guest total and 0 the home total.
		wrapper.guestTatolAbility = GM.current.playerClub.getLineupCardsAbillity(1);
		wrapper.homeTatolAbility = GM.current.playerClub.getLineupCardsAbillity(0);
		yield return StartCoroutine(wrapper.sync());
		if (wrapper.hasServerError)
		{
			yield break;
		}
		wrapper.syncToMemory();
	}
}
