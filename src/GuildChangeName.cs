/*
 * Lets the player rename their guild for a diamond cost. Start reads the cost from the ConstData
 * entry with id 1 and wires the three buttons. The random-name button fills the input with one
 * random type-1 word followed by one random type-2 word. A change goes through local checks and a
 * confirm dialog, then OnResetClick checks diamonds and SendMsg sends the request. On success it
 * updates the local society name, refreshes the enclosing GuildInfoBoard and closes the panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class GuildChangeName : CCMaskBehaviour
{
	[SerializeField]
	protected Button RandNameButton_;

	[SerializeField]
	protected Button ChangeButton_;

	[SerializeField]
	protected Button CancelButton_;

	[SerializeField]
	protected InputField GuildNameText_;

	[SerializeField]
	protected Text costText_;

	/// <summary>
	/// Fallback cost, shown only if Start never replaces it with the configured value.
	/// </summary>
	private int costDiamond = 1000;

	private void Start()
	{
		ConstData constData = CCEntityFactory.create<ConstData>(1);
		costDiamond = constData.changeSocietyNameDiamond;
		costText_.text = costDiamond.ToString();
		RandNameButton_.onClick.AddListener(OnRandNameClick);
		ChangeButton_.onClick.AddListener(OnChangeClick);
		CancelButton_.onClick.AddListener(OnCancelClick);
	}

	private void OnRandNameClick()
	{
		CMM.current.playSoundEffect("Audio/randomName");
		GuildRandomName[] allNames = CCEntityFactory.createBySource<GuildRandomName>();
		GuildRandomName[] firstParts = allNames.Where(n => n.type == 1).ToArray();
		GuildRandomName[] secondParts = allNames.Where(n => n.type == 2).ToArray();
		// Random.Range with ints excludes the upper bound, so the index is 0 to Length-1; if a
		// group is empty, Range(0,0) returns 0 and the indexing throws.
		string first = firstParts[UnityEngine.Random.Range(0, firstParts.Length)].word;
		string second = secondParts[UnityEngine.Random.Range(0, secondParts.Length)].word;
		string randomName = first + second;
		GuildNameText_.text = randomName;
	}

	private void OnChangeClick()
	{
		if (GuildNameText_.text.Trim() == "")
		{
			CMM.current.ui.showSingletonMessage(l.localize("输入的内容为空！"), 1.5f);
			CMM.current.playSoundEffect("Audio/waringEffect");
			return;
		}
		// This uses the untrimmed text, so surrounding spaces count toward the limit: "  abcdef"
		// is 8 characters and is rejected.
		if (GuildNameText_.text.Length > 7)
		{
			CMM.current.ui.showSingletonMessage(l.localize("字符不要超过七个"), 1.5f);
			CMM.current.playSoundEffect("Audio/waringEffect");
			return;
		}
		bool isClean = true;
		ForbidWord[] forbidWords = CCEntityFactory.createBySource<ForbidWord>();
		// The loop does not stop at the first hit; any match anywhere in the trimmed name marks it
		// unclean.
		for (int i = 0, count = forbidWords.Length; i < count; i++)
		{
			if (GuildNameText_.text.Trim().Contains(forbidWords[i].character))
			{
				isClean = false;
			}
		}
		if (!isClean)
		{
			CMM.current.ui.showSingletonMessage(string.Format(l.localize("输入内容包含不文明字符!或不能识别符号")), 1.5f);
			CMM.current.playSoundEffect("Audio/waringEffect");
			return;
		}
		// Diamonds are checked only after the player confirms, inside the coroutine started here.
		CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/", string.Format(l.localize("你要花费{0}钻石修改公会名字么?"), costDiamond), "").OnConfirm = () =>
		{
			StartCoroutine(OnResetClick());
		};
	}

	protected IEnumerator OnResetClick()
	{
		// Uses the locally cached diamond count; when it is short, a recharge prompt opens and no
		// request is sent.
		if (GM.current.playerClub.diamond < costDiamond)
		{
			CMM.current.ui.show<CurrencyNotEnough>().loadData(ClassType.Diamond, "钻石不足！前往充值？");
			yield break;
		}
		yield return StartCoroutine(SendMsg());
	}

	private IEnumerator SendMsg()
	{
		ChangeSocietyNameWrapper wrapper = new ChangeSocietyNameWrapper();
		// The name goes out exactly as typed, untrimmed.
		wrapper.name = GuildNameText_.text;
		wrapper.societyId = GM.current.playerClub.society.id;
		yield return StartCoroutine(wrapper.sync());
		// On a server error the panel stays open and nothing local changes.
		if (wrapper.hasServerError)
		{
			yield break;
		}
		wrapper.syncToMemory();
		// Copied into the local society so that the RefreshAll below shows the new name.
		GM.current.playerClub.society.name = wrapper.name;
		UIExtend.CCFindInParents<GuildInfoBoard>(transform).RefreshAll();
		CMM.current.ui.showSingletonMessage(l.localize("公会名修改成功！"), 1.5f);
		UIExtend.CCClose(transform, true);
		yield return new WaitForEndOfFrame();
	}

	private void OnCancelClick()
	{
		UIExtend.CCClose(base.transform, true);
	}
}
