/*
 * Fills a tip panel in one of two ways. One path takes a skill id and level, expands the skill
 * memo's buff placeholders the same way the skill card row does, and hides the parts a skill tip
 * does not use. The other takes a tip data record, either looked up by id or passed in, and shows
 * an optional comment and price row. Both paths write into the same avatar and text fields.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORASkillTip : PRIVORAMaskBehaviour {
	[SerializeField]
	protected Image qualityAvatar_;
	[SerializeField]
	protected Image itemAvatar_;
	[SerializeField]
	protected Image debirsAvatar_;
	[SerializeField]
	protected Image soulStoneAvatar_;
	[SerializeField]
	protected Text title;
	[SerializeField]
	protected Text subTitle;
	[SerializeField]
	protected Text content;
	[SerializeField]
	protected Text comment;
	[SerializeField]
	protected Text priceText;
	[SerializeField]
	protected Image priceIcon;

	public void loadData(PRIVORAClassType type,int skillId,int skillLevel) {
		// Any type other than Skill leaves the panel unchanged.
		if (type == PRIVORAClassType.Skill)
		{
			var skillOld= PRIVORAEntityFactory.createBySource<PRIVORACardSkill>().FirstOrDefault(a=>a.id==skillId);

			itemAvatar_.sprite= CMM.current.ui.createSprite<PRIVORACardSkill>(skillOld.resId);
			
			// Ids 1001–1999 get the active suffix and 2001–3999 the passive one; any other id,
			// such as 2000, leaves the title text as it was.
			if (skillId>1000&&skillId<2000)
			{
				title.text = skillOld.name + "(主动)";
			}
			if (skillId > 2000&&skillId<4000)
			{
				title.text = skillOld.name + "(被动)";
			}
			if (skillLevel < 0)
			{
				skillLevel = 1;
				subTitle.text = "Lv.1";
			}
			else
			{
				subTitle.text = "Lv." + skillLevel;
			}
			var target = skillOld.memo;

			string[] temp3 = target.Split(new string[] { "[" }, System.StringSplitOptions.RemoveEmptyEntries);
			string temp4 = "";
			for (int i = 0; i < temp3.Length; i++)
			{
				temp4 = temp3[i].Length < 2 ? "" : temp3[i].Substring(0, 2);
				if (temp4.Equals("id"))
				{
					temp4 = temp3[i].Substring(2, 5);
					var skill = PRIVORAEntityFactory.create<PRIVORABuff>(int.Parse(temp4));
					var value = skill.seed + skill.factor * (skillLevel - 1);
					target = target.Replace("[id" + temp4 + "]", value + "");
				}
			}
			
			content.text = target;
			debirsAvatar_.gameObject.SetActive(false);
			soulStoneAvatar_.gameObject.SetActive(false);
			comment.gameObject.SetActive(false);
			// These calls hide the price text and icon objects themselves, while the tip-data
			// overload only toggles the parent of the price text.
			priceText.gameObject.SetActive(false);
			priceIcon.gameObject.SetActive(false);
		}
	}

	public void loadData(Sprite source,int id)
	{
		PRIVORATipData temp_tip= PRIVORAEntityFactory.create<PRIVORATipData>(id);
		loadData (source, temp_tip);
	}

	public void loadData(Sprite source, PRIVORATipData tipData) {
		itemAvatar_.sprite = source;
		title.text = tipData.title;
		subTitle.text = tipData.subTitle;
		content.text = tipData.content;
		if (string.IsNullOrEmpty(tipData.comment))
		{
			comment.gameObject.SetActive(false);
		}
		else
		{
			comment.gameObject.SetActive(true);
			comment.text = tipData.comment;
		}
		// A price type of 0 hides the whole price row; Diamond shows the diamond icon and any
		// other nonzero type shows the money icon.
		if ((int)tipData.priceType != 0)
		{
			var temp_sprite= CMM.current.ui.createSprite(tipData.priceType == PRIVORAPriceType.Diamond ? PRIVORAClassType.Diamond : PRIVORAClassType.Money);
			priceIcon.sprite = temp_sprite;
			priceText.transform.parent.gameObject.SetActive(true);
			priceText.text = tipData.price;
		}
		else
		{
			priceText.transform.parent.gameObject.SetActive(false);
		}
	}
}
