/*
 * Shows a card's first skill: loadData sets the title, turns the memo's buff placeholders into
 * level-scaled numbers, picks a rate icon from skillHomeOdds and passes the card to the role card
 * item. The change button then lowers that same card's skillHomeOdds and redraws the icon, so
 * loadData must run before any click.
 */
using UnityEngine;
using UnityEngine.UI;
using UniLinq;

public class PRIVORASkillSettingCardItem : MonoBehaviour {
	[SerializeField]
	protected PRIVORARoleCardItem roleCardItem_;
	[SerializeField]
	protected Text skillTitleText_;
	[SerializeField]
	protected Text skillMemoText_;
	[SerializeField]
	protected Button changeButton_;
	[SerializeField]
	protected Image rateImage_;

	private PRIVORACard card_;
	private PRIVORALineupMatchType lineupMatchType_;

	void Start () {
		changeButton_.onClick.AddListener(changeButton_click);
	}

	public void loadData(PRIVORACard card, PRIVORALineupBoard lineupBoard){
		card_ = card;
		var cardSkill =PRIVORAEntityFactory.create<PRIVORACardSkill>(card.skillId1);
		skillTitleText_.text= cardSkill.name;
		lineupMatchType_ = lineupBoard.getLineupMatchType();
		var temp1 = card.getValue<int>("skillLevel1");
		// Negative levels count as 1; a level of 0 is kept as it is.
		if(temp1<0){
			temp1=1;
		}
		var target = cardSkill.memo;

		// Splitting on "[" puts each placeholder at the start of a piece: "hit [id12345] foes"
		// yields "hit " and "id12345] foes".
		string[] temp3 = target.Split(new string[] { "[" }, System.StringSplitOptions.RemoveEmptyEntries);
		string temp4 = "";
		for (int i = 0; i < temp3.Length; i++)
		{
			// An "id" piece needs at least 7 characters, or Substring throws.
			temp4 = temp3[i].Length < 2 ? "" : temp3[i].Substring(0, 2);
			if (temp4.Equals("id"))
			{
				// The five characters after "id" are the buff id; with seed 10 and factor 2 at
				// level 3 the value is 10 + 2 × 2 = 14, which replaces every "[id12345]" in the
				// memo.
				temp4 = temp3[i].Substring(2, 5);
				var skill = PRIVORAEntityFactory.create<PRIVORABuff>(int.Parse(temp4));
				var value = skill.seed + skill.factor * (temp1 - 1);
				target = target.Replace("[id" + temp4 + "]", value + "");
			}
		}
		skillMemoText_.text=target;

		showSkillRate(card.skillHomeOdds);

		roleCardItem_.loadData(card);

	}

	private void returnSkillRateSprite(int skillRate){
		rateImage_.sprite = CMM.current.ui.createSprite<PRIVORANewFrequencyColor>( skillRate);
	}
	/// <summary>
	/// 显示技能发动概率
	/// </summary>
	/// <param name="skillRate"></param>
	private void showSkillRate(int skillRate){
		// -99 and 100 map to sprite 1, while 75, 50, 25 and 0 map to sprites 2 to 5; any other
		// value also falls back to sprite 1.
		if (skillRate == -99) {
			returnSkillRateSprite (1);
			return;
		}
		if(skillRate == 100){
			returnSkillRateSprite (1);
			return;
		}
		if(skillRate == 75){
			returnSkillRateSprite (2);
			return;
		}

		if(skillRate == 50){
			returnSkillRateSprite (3);
			return;
		}
		if(skillRate == 25){
			returnSkillRateSprite (4);
			return;
		}
		if(skillRate == 0){
			returnSkillRateSprite (5);
			return;
		}
		returnSkillRateSprite (1);
	}

	private void changeButton_click()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		// Cycles the odds, because anything below zero wraps to 100: 100 → 50 → 0 → 100, and 75 →
		// 25 → 100.
		card_.skillHomeOdds -= 50;
		if(card_.skillHomeOdds<0){
			card_.skillHomeOdds=100;
		}
		if(!DFCGM.current.PRIVORAPlayerClub.isTeamMateLineup){
			DFCGM.current.PRIVORAPlayerClub.isChangeBaller = true;
		}
		showSkillRate(card_.skillHomeOdds);

	}

}
