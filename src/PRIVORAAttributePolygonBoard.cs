/*
 * Shows one card's attributes as numbers beside a polygon image whose edge weights follow the same
 * values, scaled by how well the card fits a formation slot. Start hooks up the detail and hide
 * buttons, and makes each attribute row's button show a tooltip with the description found by that
 * row's object name. loadData stores the card in card_ and the slot multiplier in number_, and
 * OnDetailClick passes both to the detailed board, so loadData has to run before the detail button
 * is pressed. Rows add their weights in child order under dataTrans_, and the finished list goes
 * to the polygon.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SimpleJson;

using LitJson;

using DG.Tweening;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 六边形
/// </summary>
public class PRIVORAAttributePolygonBoard : MonoBehaviour
{
	[SerializeField]
	protected Transform dataTrans_;
	[SerializeField]
	protected PolygonImage polygonImage_;
	[SerializeField]
	protected UnityEngine.UI.Button btnDetail_;
	[SerializeField]
	protected Button btnHide_;
	[SerializeField]
	protected RectTransform tip_;
	[SerializeField]
	protected Text tipText_;
	PRIVORACard card_;

	void Start ()
	{
		btnDetail_.onClick.AddListener (OnDetailClick);
		btnHide_.onClick.AddListener (OnHideClick);
		for (int i = 0; i < dataTrans_.childCount; i++) {
			string name = dataTrans_.GetChild (i).name;
			UnityEngine.UI.Button btn = dataTrans_.GetChild (i).GetComponent<UnityEngine.UI.Button> ();
			if (btn != null) {
				// name is declared inside the loop, so each listener captures its own row name
				// rather than the last one.
				btn.onClick.AddListener (delegate ()
				{
					OnClick (name);
				});
			}
		}
	}

	void OnClick (string name)
	{
		CMM.current.playSoundEffect ("Audio/hitButton");
		// If no PRIVORAAttributeDetail matches the child name, FirstOrDefault returns null and reading
		// memo throws.
		PRIVORAAttributeDetail detail = PRIVORAEntityFactory.createBySource<PRIVORAAttributeDetail> ().FirstOrDefault (a => a.attributeType == name);
		ShowTip (detail.memo);
	}
	void ShowTip (string memo)
	{
		// The tooltip is moved to the cursor before it is shown, so it appears where the row was
		// clicked.
		tip_.localPosition = CurrMousePosition (tip_);
		tip_.gameObject.SetActive (true);
		tipText_.text = memo;
	}
	public Vector2 CurrMousePosition (Transform thisTrans)
	{
		Vector2 result;
		// Converts the mouse's screen point into the local space of the parent of thisTrans, using
		// the canvas camera, which is the space a child's localPosition is measured in.
		RectTransformUtility.ScreenPointToLocalPointInRectangle (thisTrans.parent.GetComponent<RectTransform> (),
			Input.mousePosition, CMM.current.ui.canvas.worldCamera, out result);
		return result;
	}
	void OnDetailClick ()
	{
		CMM.current.playSoundEffect ("Audio/hitButton");
		CMM.current.ui.showPRIVORAScale<PRIVORAAttributeDetailedBoard> ("Prefabs/UI/Lineup/").loadData (card_, number_);
	}
	void OnHideClick ()
	{
		CMM.current.playSoundEffect ("Audio/hitButton");
		tip_.gameObject.SetActive (false);
	}

	public void setBtnDetailPos ()
	{
		// Fixed offset and a 1.2 scale for the detail button, applied only when a caller asks for
		// this layout.
		btnDetail_.transform.localPosition = new Vector3 (203, -109, 0);
		btnDetail_.transform.localScale = new Vector3 (1.2f, 1.2f, 1.2f);
	}
	//== loadData
	public void loadData (PRIVORACard card, PRIVORAFormation formation = null, int formationIdx = -1)
	{
		card_ = card;
		// v stays 1 unless formationIdx is 0 or more, and it is kept in number_ for the detail
		// board.
		float v = getAbilityValueByFormation (card, formation, formationIdx);
		number_ = v;
		List<float> valuesList = new List<float> ();
		PRIVORADataToGrade[] values = PRIVORAEntityFactory.createBySource<PRIVORADataToGrade> ();
		for (int i = 0; i < dataTrans_.childCount; i++) {
			Text valueText = dataTrans_.GetChild (i).GetChild (0).GetComponent<Text> ();
			// Goalkeepers hide the shoot and header rows, and all other cards hide kickOff and
			// catchSaves; hidden rows add no weight to valuesList.
			if (card.footballerPosition1.mini () == PRIVORACardPostionMini.GK) {
				if (valueText.transform.parent.gameObject.name.Equals ("shoot") || valueText.transform.parent.gameObject.name.Equals ("header")) {
					valueText.transform.parent.gameObject.SetActive (false);
					continue;
				}
			} else {
				if (valueText.transform.parent.gameObject.name.Equals ("kickOff") || valueText.transform.parent.gameObject.name.Equals ("catchSaves")) {
					valueText.transform.parent.gameObject.SetActive (false);
					continue;
				}
			}
			valueText.transform.parent.gameObject.SetActive (true);
			float bfTemprary = 0;
			// The scaled value is cast to int, so the fraction is dropped; for example, a sum of
			// 1000 with v 0.85 gives 850.
			int attributeNumber = (int)(card.getAttributeSum (valueText.transform.parent.gameObject.name) * v);
			if (valueText.transform.parent.gameObject.name.Equals ("speed")) {
				PRIVORADataToGrade[] spvalues =
					(from a in values where a.type == DFCdataType.speed select a).ToArray ();
				for (int j = 0, n = spvalues.Length; j < n; j++) {
					// A grade band matches when minValue < value <= maxValue. The text becomes
					// that band's memo and a weight is added only for a matching band, so a value
					// in no band leaves the text unchanged and adds nothing.
					if (attributeNumber > spvalues [j].minValue && attributeNumber <= spvalues [j].maxValue) {
						if (bfTemprary > 0) {
							valueText.text = string.Format ("{0} <color=red>(+{1}%)</color>", spvalues [j].memo, bfTemprary);
						} else if (bfTemprary < 0) {
							valueText.text = string.Format ("{0} <color=green>({1}%)</color>", attributeNumber, bfTemprary);
						} else {
							valueText.text = string.Format ("{0}", spvalues [j].memo);
						}
						// Speed and shootStrength are normalised against 5800 and capped at 1; for
						// example, 2900 gives 0.5 and 7000 gives 1.
						float valueTeeeeee = attributeNumber / 5800f > 1 ? 1 : (attributeNumber / 5800f);
						valuesList.Add (valueTeeeeee);
					}
				}
			} else if (valueText.transform.parent.gameObject.name.Equals ("shootStrength")) {
				PRIVORADataToGrade[] shvalues =
					(from a in values where a.type == DFCdataType.shootStrength select a).ToArray ();
				for (int j = 0, n = shvalues.Length; j < n; j++) {
					if (attributeNumber > shvalues [j].minValue && attributeNumber <= shvalues [j].maxValue) {
						if (bfTemprary > 0) {
							valueText.text = string.Format ("{0} <color=red>(+{1}%)</color>", shvalues [j].memo, bfTemprary);
						} else if (bfTemprary < 0) {
							valueText.text = string.Format ("{0} <color=green>({1}%)</color>", attributeNumber, bfTemprary);
						} else {
							valueText.text = string.Format ("{0}", shvalues [j].memo);
						}
						float valueTeeeeee = attributeNumber / 5800f > 1 ? 1 : (attributeNumber / 5800f);
						valuesList.Add (valueTeeeeee);
					}
				}
			} else {
				if (bfTemprary > 0) {
					valueText.text = string.Format ("{0} <color=red>(+{1}%)</color>", attributeNumber, bfTemprary);
				} else if (bfTemprary < 0) {
					valueText.text = string.Format ("{0} <color=green>({1}%)</color>", attributeNumber, bfTemprary);
				} else {
					valueText.text = string.Format ("{0}", attributeNumber);
				}
				// Other attributes use 50000 as the full value; for example, 12500 gives 0.25, and
				// anything above 50000 gives 1.
				float valueTeeeeee = attributeNumber / 50000f > 1 ? 1 : (attributeNumber / 50000f);
				valuesList.Add (valueTeeeeee);
			}
		}
		// The weights are handed over in row order, so their order follows the order of the
		// visible rows under dataTrans_.
		polygonImage_.edgeWeights.setWeightsData (valuesList);
	}
	/// <summary>
	/// 增益
	/// </summary>
	public float getAbilityValueByFormation (PRIVORACard privoRaCard, PRIVORAFormation formation, int formationIdx = -1)
	{
		// Starts at 1, so with formationIdx -1 the card is unscaled and formation is never read.
		float result = 1;
		if (formationIdx > -1) {
			List<List<float>> list = PRIVORATableReader.LoadMatrix ("PRIVORAData/PRIVORATables/PRIVORAPositioncut", 1);
			// The slot's position and each card position are enum values minus 1, used as table
			// indexes: the slot picks the row and each card position picks a column.
			int index = (int)(formation.positions [formationIdx].cardPosition) - 1;
			int index2 = (int)privoRaCard.footballerPosition1 - 1;
			float valueMax = list [index] [index2];
			//第二个位置可能是0号位nobody
			float valueMax2 = 0;
			if (privoRaCard.footballerPosition2 != PRIVORACardPostion.none) {
				int i2 = (int)privoRaCard.footballerPosition2 - 1;
				valueMax2 = list [index] [i2];
			}
			//第三个位置可能是0号位nobody
			float valueMax3 = 0;
			if (privoRaCard.footballerPosition3 != PRIVORACardPostion.none) {
				int i3 = (int)privoRaCard.footballerPosition3 - 1;
				valueMax3 = list [index] [i3];
			}
			// The best of the card's up to three positions wins; for example, entries 0.8, 0.95
			// and 0 give 0.95. Positions that are none count as 0.
			if (valueMax2 > valueMax) {
				valueMax = valueMax2;
			}
			if (valueMax3 > valueMax) {
				valueMax = valueMax3;
			}

			result *= valueMax;
		}
		return result;
	}
	/// <summary>
	/// Holds -1 until loadData runs, and afterwards holds the multiplier passed on to the detailed
	/// board.
	/// </summary>
	float number_ = -1;
}
