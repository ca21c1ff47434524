/*
 * Fills a player card's attribute panel from a Card, either with all bonuses applied (loadData) or
 * with base values only (withoutFetterLoadData). Each attribute row is a child of dataTrans_ or
 * bodyDataTrans_; the row object's name is the key passed to the Card getters, and the row's first
 * child holds the Text that is written. Row visibility depends on whether the card's main position
 * reduces to goalkeeper. In the body section, speed and shootStrength show a grade label looked up
 * from DataToGrade rows rather than the raw number. loadCardAllState must run before loadData to
 * suppress the state buff display.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;
using UnityEngine.UI;
using UniLinq;

public class BallerInfoAttributeBoard : BalerInfoBoardBase {

	/// <summary>
	/// Shows the card's memo text.
	/// </summary>
	[SerializeField]
	protected Text playerInfo_;
	/// <summary>
	/// Parent of the basic attribute rows; each child's name is used as the attribute key.
	/// </summary>
	[SerializeField]
	protected Transform dataTrans_;
	/// <summary>
	/// Parent of the body attribute rows, where speed and shootStrength are shown as grades.
	/// </summary>
	[SerializeField]
	protected Transform bodyDataTrans_;

	[SerializeField]
	protected Text displayAttack_;
	[SerializeField]
	protected Text displayTech_;
	[SerializeField]
	protected Text displayDefence_;
	/// <summary>
	/// Holds the colored state memo and is hidden entirely by loadCardAllState.
	/// </summary>
	[SerializeField]
	protected Text stateBuffText_;
	[SerializeField]
	protected Image stateBuffImage_;
	/// <summary>
	/// When false, loadData skips the card state text and sprite, so whatever they showed before is
	/// left in place.
	/// </summary>
	private bool isState = true;
	/// <summary>
	/// Takes effect only for loadData calls made after it, because loadData reads isState each time
	/// it runs.
	/// </summary>
	public void loadCardAllState(){
		stateBuffText_.gameObject.SetActive(false);
		isState = false;
	}
	public void loadLineupCardState(){
		// Moves the buff text to a fixed local position for the lineup layout.
		stateBuffText_.transform.localPosition = new Vector3(128.25f, -147f, 0);
	}
	public override void loadData (Card card){
		// The state's color string goes into a rich-text color tag around its memo.
		if(isState){
			CardState state = CCEntityFactory.create<CardState>(card.CardState);
			stateBuffText_.text = string.Format("<color={0}>{1}</color>", state.color, state.memo);
			stateBuffImage_.sprite = CMM.current.ui.createSprite<CardState>(card.CardState);
		}
		playerInfo_.text = card.memo;

		displayAttack_.text = card.displayAttack;
		displayTech_.text = card.displayTech;
		displayDefence_.text = card.displayDefence;

		for ( int i = 0; i <  dataTrans_.childCount ;i++){
			Text attr = dataTrans_.GetChild(i).GetChild(0).GetComponent<Text>();
			// Goalkeepers show row 0 and rows from index 5 on, while other positions show rows 0
			// to 4; for example, with 10 rows a goalkeeper sees rows 0, 5, 6, 7, 8 and 9.
			if(card.footballerPosition1.mini() == CardPostionMini.GK){
				attr.transform.parent.gameObject.SetActive( i > 4 || i == 0);
			}else{
				attr.transform.parent.gameObject.SetActive( i < 5);
			}

			float fetterPercentAddition = 0f;
			// Only fetters whose flagOfIsOnFetter is set add their percent bonus for this
			// attribute.
			for (int j = 0, jmax = card.cardFetterAllInfo.Length; j < jmax; j++) {
				if(card.cardFetterAllInfo[j].flagOfIsOnFetter){
					fetterPercentAddition += card.getAttributeFetter(attr.transform.parent.gameObject.name,card.cardFetterAllInfo[j],AttributeType.Percent);
				}
			}
			// Sums every percent bonus source for this attribute, so a captain bonus of 5 and a
			// formation bonus of -2 give 3.
			float percentAddition = card.getAttributeCaptain(attr.transform.parent.gameObject.name,  AttributeType.Percent) +
				card.getAttributeRent(attr.transform.parent.gameObject.name,  AttributeType.Percent) +
				fetterPercentAddition +
				card.getAttributeAssistantJersey(attr.transform.parent.gameObject.name,  AttributeType.Percent) +
				card.getAttributeAssistantJerseyFashion(attr.transform.parent.gameObject.name,  AttributeType.Percent) +
				card.getAttributeLots(attr.transform.parent.gameObject.name,  AttributeType.Percent) +
				card.getAttributeFormation(attr.transform.parent.gameObject.name,  AttributeType.Percent) +
				card.getAttributeAssistantJerseyGuild(attr.transform.parent.gameObject.name,  AttributeType.Percent) +
				card.getCardStateBuff(attr.transform.parent.gameObject.name);
			// A positive total is shown in red as "(+3%)", a negative one in green with its own
			// minus sign, and zero shows the summed value alone.
			if(percentAddition > 0f){
				attr.text = string.Format("{0} <color=red>(+{1}%)</color>",card.getAttributeSum(attr.transform.parent.gameObject.name), percentAddition);
			}else if(percentAddition < 0f){
				attr.text = string.Format("{0} <color=green>({1}%)</color>",card.getAttributeSum(attr.transform.parent.gameObject.name), percentAddition);
			}else{
				attr.text = string.Format("{0}",card.getAttributeSum(attr.transform.parent.gameObject.name));
			}
		}
		//根据数据库的数据 显示等级
		DataToGrade[] dataToGradeArray = CCEntityFactory.createBySource<DataToGrade>();

		for ( int i = 0; i <  bodyDataTrans_.childCount ;i++){
			Text attr = bodyDataTrans_.GetChild(i).GetChild(0).GetComponent<Text>();
			// Goalkeepers see the first four body rows and other positions the first five.
			if(card.footballerPosition1.mini() == CardPostionMini.GK){
				attr.transform.parent.gameObject.SetActive( i < 4);
			}else{
				attr.transform.parent.gameObject.SetActive( i < 5);
			}

			float fetterPercentAddition = 0f;
			for (int j = 0, jmax = card.cardFetterAllInfo.Length; j < jmax; j++) {
				if(card.cardFetterAllInfo[j].flagOfIsOnFetter){
					fetterPercentAddition += card.getAttributeFetter(attr.transform.parent.gameObject.name,card.cardFetterAllInfo[j],AttributeType.Percent);
				}
			}
			float percentAddition = card.getAttributeCaptain(attr.transform.parent.gameObject.name,  AttributeType.Percent) +
				card.getAttributeRent(attr.transform.parent.gameObject.name,  AttributeType.Percent) +
				fetterPercentAddition +
				card.getAttributeAssistantJersey(attr.transform.parent.gameObject.name,  AttributeType.Percent) +
				card.getAttributeAssistantJerseyFashion(attr.transform.parent.gameObject.name,  AttributeType.Percent) +
				card.getAttributeLots(attr.transform.parent.gameObject.name,  AttributeType.Percent) +
				card.getAttributeFormation(attr.transform.parent.gameObject.name,  AttributeType.Percent) +
				card.getAttributeAssistantJerseyGuild(attr.transform.parent.gameObject.name,  AttributeType.Percent) +
				card.getCardStateBuff(attr.transform.parent.gameObject.name);

			int value =  card.getAttributeSum(attr.transform.parent.gameObject.name);
			// The grade rows are checked in order, and a row matches when minValue < value <=
			// maxValue; a value of 70 matches a row with min 60 and max 80. If several rows match,
			// the last one wins. If none match, the text keeps whatever it showed before.
			if(attr.transform.parent.gameObject.name.Equals("speed")){
				DataToGrade[] speedDataToGradeArray = dataToGradeArray.Where(a=>a.type == dataType.speed).ToArray();
				for(int j = 0, jmax = speedDataToGradeArray.Length;j < jmax;j++){
					if( value > speedDataToGradeArray[j].minValue && value <= speedDataToGradeArray[j].maxValue){
						if(percentAddition > 0f){
							attr.text = string.Format("{0} <color=red>(+{1}%)</color>",speedDataToGradeArray[j].memo, percentAddition);
						}else if(percentAddition < 0f){
							attr.text = string.Format("{0} <color=green>({1}%)</color>",speedDataToGradeArray[j].memo, percentAddition);
						}else{
							attr.text = string.Format("{0}",speedDataToGradeArray[j].memo);
						}
					}
				}
			}else if(attr.transform.parent.gameObject.name.Equals("shootStrength")){
				DataToGrade[] shootDataToGradeArray = dataToGradeArray.Where(a=>a.type == dataType.shootStrength).ToArray();
				for(int j = 0, jmax = shootDataToGradeArray.Length;j < jmax;j++){
					if( value > shootDataToGradeArray[j].minValue && value <= shootDataToGradeArray[j].maxValue){
						if(percentAddition > 0f){
							attr.text = string.Format("{0} <color=red>(+{1}%)</color>",shootDataToGradeArray[j].memo, percentAddition);
						}else if(percentAddition < 0f){
							attr.text = string.Format("{0} <color=green>({1}%)</color>",shootDataToGradeArray[j].memo, percentAddition);
						}else{
							attr.text = string.Format("{0}",shootDataToGradeArray[j].memo);
						}
					}
				}
			}
			else if(percentAddition > 0f){
				attr.text = string.Format("{0} <color=red>(+{1}%)</color>",value, percentAddition);
			}else if(percentAddition < 0f){
				attr.text = string.Format("{0} <color=green>({1}%)</color>",card.getAttributeSum(attr.transform.parent.gameObject.name), percentAddition);
			}else{
				attr.text = string.Format("{0}",value);
			}
		}
	}
	//显示没有羁绊的加成数据
	public void withoutFetterLoadData(Card card){
		playerInfo_.text = card.memo;
		
		displayAttack_.text = card.displayAttack;
		displayTech_.text = card.displayTech;
		displayDefence_.text = card.displayDefence;

		//基本数据
		for ( int i = 0; i <  dataTrans_.childCount ;i++){
			Text attr = dataTrans_.GetChild(i).GetChild(0).GetComponent<Text>();
			if(card.footballerPosition1.mini() == CardPostionMini.GK){
				// Unlike loadData, goalkeepers here get row 0 hidden as well, showing only rows
				// from index 5 on.
				attr.transform.parent.gameObject.SetActive( i > 4);
			}else{
				attr.transform.parent.gameObject.SetActive( i < 5);
			}
			attr.text = string.Format("{0}",card.getAttribute(attr.transform.parent.gameObject.name));
		}
		
		//身体数据
		DataToGrade[] dataToGradeArray = CCEntityFactory.createBySource<DataToGrade>();
		for ( int i = 0; i <  bodyDataTrans_.childCount ;i++){
			Text attr = bodyDataTrans_.GetChild(i).GetChild(0).GetComponent<Text>();
			if(card.footballerPosition1.mini() == CardPostionMini.GK){
				attr.transform.parent.gameObject.SetActive( i < 4);
			}else{
				attr.transform.parent.gameObject.SetActive( i < 5);
			}
			// Speed and shootStrength use the same grade lookup as loadData, but on the unbonused
			// value and without a percent suffix.
			int value =  card.getAttribute(attr.transform.parent.gameObject.name);
			if(attr.transform.parent.gameObject.name.Equals("speed")){
				DataToGrade[] speedDataToGradeArray = dataToGradeArray.Where(a=>a.type == dataType.speed).ToArray();
				for(int j = 0, jmax = speedDataToGradeArray.Length;j < jmax;j++){
					if( value > speedDataToGradeArray[j].minValue && value <= speedDataToGradeArray[j].maxValue){
						attr.text = string.Format("{0}",speedDataToGradeArray[j].memo);
					}
				}
			}else if(attr.transform.parent.gameObject.name.Equals("shootStrength")){
				DataToGrade[] shootDataToGradeArray = dataToGradeArray.Where(a=>a.type == dataType.shootStrength).ToArray();
				for(int j = 0, jmax = shootDataToGradeArray.Length;j < jmax;j++){
					if( value > shootDataToGradeArray[j].minValue && value <= shootDataToGradeArray[j].maxValue){
						attr.text = string.Format("{0}",shootDataToGradeArray[j].memo);
					}
				}
			}else{
				attr.text = string.Format("{0}",value);
			}
		}
	}
	/// <summary>
	/// Maps grade letters to colors: S is yellow, A red, B green, and any other string, including
	/// an empty one, is light blue.
	/// </summary>
	private Color baseValueColor(string cp){
		if (cp.Equals("S")) {
			return new Color (1f, 1f, 0f);
		} else if (cp.Equals ("A")) {
			return new Color (1f, 0f, 0f);
		} else if (cp.Equals ("B")) {
			return new Color (0f, 1f, 0f);
		} else {
			return new Color (0f, 0.5f, 1f);
		}
	}
}
