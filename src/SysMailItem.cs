/*
 * Fills one mail row from a Mail: icons from the first accessory's ClassType, a title line from
 * the mail's title or content cut to a pixel width, the send date and a read marker. The board
 * shows an item and then calls loadData, which stores the mail; Awake wires the row button so that
 * a click opens SysMailItemConfirm with that stored mail. Text width is measured glyph by glyph
 * with the title Text's font, size and style, so CalculateLengthOfText decides whether to cut and
 * StripLength decides where.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class SysMailItem : CCMaskBehaviour
{
	[SerializeField] protected Image qualityAvatar_;
	[SerializeField] protected Image itemAvatar_;
	[SerializeField] protected Image debirsAvatar_;
	[SerializeField] protected Image soulStoneAvatar_;
	[SerializeField] protected Image readAvatar_;
	[SerializeField] protected Text titleText_;
	[SerializeField] protected Text sendNameText_;
	[SerializeField] protected Text sendTimeText_;
	[SerializeField] protected Button mailItemButton_;

	/// <summary>
	/// Kept by loadData for the click handler; stays null until loadData runs.
	/// </summary>
	protected Mail mail_;

	/// <summary>
	/// Pixel width, measured with the title font, above which the title text is cut and given
	/// "...".
	/// </summary>
	private const int MAX_WIDTH = 200;

	private void Awake()
	{
		mailItemButton_.onClick.AddListener (click);
	}

	public void loadData(Mail mail)
	{
		mail_ = mail;

		//控制图片部门
		if (mail.type == 2 ||
		   mail.type == 3) {
			itemAvatar_.sprite = CMM.current.ui.createSprite<SocietyIcons> (mail.societyResId);
		}

		// Only the first accessory decides the icons; with no accessory the quality, debris and
		// soul stone images are hidden.
		if (mail.accessory.Length >= 1) {
			Accessory accessoryMail = mail.accessory [0];
			switch (accessoryMail.type) {
				case ClassType.Card:
					Card dataCard = CCEntityFactory.createBySource<Card> ().FirstOrDefault (accessory => accessory.id == accessoryMail.id);
					itemAvatar_.sprite = CMM.current.ui.createSprite (accessoryMail.type, dataCard.resId);
					// The card's quality frame is picked by the ability value getCardFIFAAbility
					// returns for the card.
					int intNumber = GM.current.playerClub.getCardFIFAAbility (dataCard, true);
					qualityAvatar_.sprite = CMM.current.ui.createSprite (ClassType.ItemColor, intNumber);

					debirsAvatar_.gameObject.SetActive (false);
					soulStoneAvatar_.gameObject.SetActive (false);
					break;
				case ClassType.Money:
				case ClassType.Diamond:
				case ClassType.TacticsMoney:
				case ClassType.ClubExp:
				case ClassType.Energy:
				case ClassType.PopularityNumbers:
				case ClassType.LeagueCount:
				case ClassType.SocietyCount:
				case ClassType.ExpeditionMoney:
				case ClassType.VIPExp:
				case ClassType.GoldenAwardsCount:
				case ClassType.SocietyReputationPoints:
				case ClassType.SocietyMoney:
					// Currency-like rewards show only their type icon, with no quality frame.
					itemAvatar_.sprite = CMM.current.ui.createSprite (accessoryMail.type);
					debirsAvatar_.gameObject.SetActive (false);
					soulStoneAvatar_.gameObject.SetActive (false);
					qualityAvatar_.gameObject.SetActive (false);
					break;
				case ClassType.Armor:					//装备
				case ClassType.ArmorDebris:				//装备碎片
				case ClassType.CardSoulStone: 			//卡牌灵魂石
				case ClassType.ConsumeItem:				//道具
				case ClassType.ConsumeItemDebris:		//道具碎片
				case ClassType.DesignScroll:			//投技能卡牌卷
				case ClassType.DesignScrollDebris:		//求技能卡牌卷碎片
				case ClassType.FreeArmorDebris:			//可换装备的碎片
				case ClassType.FreeArmorMaterial:		//换装备材料
					// Item rewards take their quality frame, icon and debris colour from the item
					// built for this type and id.
					var item = CCEntityFactory.create (accessoryMail.type, accessoryMail.id) as Item;
					qualityAvatar_.sprite = CMM.current.ui.createSprite (ClassType.ItemColor, item.qualityId);
					itemAvatar_.sprite = CMM.current.ui.createSprite (item.type, item.resId);
					debirsAvatar_.sprite = CMM.current.ui.createSprite (ClassType.DebrisColor, item.qualityId);

					//需要碎片显示的
					if (accessoryMail.type == ClassType.ArmorDebris ||
					    accessoryMail.type == ClassType.CardSoulStone ||
					    accessoryMail.type == ClassType.ConsumeItemDebris ||
					    accessoryMail.type == ClassType.DesignScrollDebris ||
					    accessoryMail.type == ClassType.FreeArmorDebris) {
						debirsAvatar_.gameObject.SetActive (true);
						if(accessoryMail.type == ClassType.CardSoulStone && item.id == 99999){
							debirsAvatar_.gameObject.SetActive (false);
							soulStoneAvatar_.gameObject.SetActive (false);
						}
						if(accessoryMail.type == ClassType.ConsumeItemDebris){
							debirsAvatar_.gameObject.SetActive (true);
							soulStoneAvatar_.gameObject.SetActive (false);
						}							

					} else {
						debirsAvatar_.gameObject.SetActive (false);
						soulStoneAvatar_.gameObject.SetActive (false);
					}
					break;
				default:
					debirsAvatar_.gameObject.SetActive (false);
					soulStoneAvatar_.gameObject.SetActive (false);
					break;
			}
		} else {
			qualityAvatar_.gameObject.SetActive (false);
			debirsAvatar_.gameObject.SetActive (false);
			soulStoneAvatar_.gameObject.SetActive (false);
		}

		//控制文本部门
		if (mail.type == 0) {
			titleText_.text = mail.title;
		} else if (mail.type == 3) {
			// For type 3 a null title is skipped before measuring. The content branch below does
			// the same for content.
			if (mail.title != null && CalculateLengthOfText (mail.title) > MAX_WIDTH) {
				titleText_.text = StripLength (mail.title) + "...";
			} else {
				titleText_.text = mail.title;
			}
		} else {
			if (mail.content != null && CalculateLengthOfText (mail.content) > MAX_WIDTH) {
				titleText_.text = StripLength (mail.content) + "...";
			} else {
				titleText_.text = mail.content;
			}
		}

		sendNameText_.text = mail.sendName;
		// Shows only the date part of sendTime.
		sendTimeText_.text = mail.sendTime.ToString ("yyyy-MM-dd");

		if (mail.state == MailState.Read) {
			readAvatar_.gameObject.SetActive (true);
		} else {
			readAvatar_.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Keeps characters while their summed width stays within maxWidth; the first character that
	/// would cross it is kept only if it overshoots by no more than the remaining shortfall.
	/// Example: at total 190 with maxWidth 200, a 16 px glyph gives 206, an overshoot of 6 against
	/// a shortfall of 10, so it is kept; a 24 px glyph gives 214, an overshoot of 14, so the cut
	/// falls before it.
	/// </summary>
	private string StripLength(string input,int maxWidth = 200)
	{
		int totalWidth = 0;
		var font = this.titleText_.font;
		// Glyphs must be in the font texture at this size and style before GetCharacterInfo can
		// report their widths.
		font.RequestCharactersInTexture (input, this.titleText_.fontSize, this.titleText_.fontStyle);
		CharacterInfo characterInfo = default(CharacterInfo);
		char[] charList = input.ToCharArray ();
		int i = 0;
		foreach (var current in charList)
		{
			font.GetCharacterInfo (current, out characterInfo, this.titleText_.fontSize);
			// Each width is truncated to int before adding, matching CalculateLengthOfText so both
			// measure the same total.
			int tmpWidth = totalWidth + (int)characterInfo.width;
			if (tmpWidth > maxWidth) {
				if (Mathf.Abs (tmpWidth - maxWidth) > Mathf.Abs (maxWidth - totalWidth)) {
					break;
				} else {
					totalWidth = tmpWidth;
					i++;
					break;
				}	
			}
			totalWidth += (int)characterInfo.width;
			i++;
		}
		return input.Substring (0, i);
	}

	/// <summary>
	/// Returns the summed truncated glyph widths of message at the title font size; StripLength
	/// cuts only text whose result exceeds MAX_WIDTH.
	/// </summary>
	private int CalculateLengthOfText(string message)
	{
		int totalLength = 0;
		var font = this.titleText_.font;
		font.RequestCharactersInTexture (message, this.titleText_.fontSize, this.titleText_.fontStyle);
		CharacterInfo characterInfo = default(CharacterInfo);
		char[] charList = message.ToCharArray ();
		foreach (var current in charList)
		{
			font.GetCharacterInfo (current, out characterInfo, this.titleText_.fontSize);
			totalLength += (int)characterInfo.width;
		}
		return totalLength;
	}

	protected void click()
	{
		CMM.current.playSoundEffect ("Audio/hitButton");

		StartCoroutine (OnMailItemClick ());
	}

	protected IEnumerator OnMailItemClick()
	{
		// Does nothing if loadData was never called; otherwise opens the confirm dialog with this
		// row's mail.
		if (mail_ == null)
			yield break;
		CMM.current.ui.show<SysMailItemConfirm> ().loadData (mail_);
		yield return new WaitForEndOfFrame ();
	}
}
