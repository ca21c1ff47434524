/*
 * Fills in a card's attribute rows in two panels, a main list under dataTrans_ and body data under
 * bodyDataTrans_, using each row object's name as the attribute key. Each row shows the card's
 * attribute sum. The percentages from assistant jersey, its fashion, match buffs, society, tower,
 * star card, card position and formation are added into one bonus, shown in red when positive and
 * green when negative. Speed and shootStrength body rows show the memo of the grade band the sum
 * falls in instead of the number. Calling loadCardAllState before loadData makes loadData call
 * card.calArmor first.
 */
using System;
using System.Linq;

using SimpleJson;

using LitJson;

using DG.Tweening;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 球员属性
/// </summary>
public class PRIVORABallerInfoAttributeBoard : PRIVORABalerInfoBoardBase
{

    [SerializeField]
    protected Transform dataTrans_;
    [SerializeField]
    protected Transform bodyDataTrans_;
    [SerializeField]
    protected Text stateBuffText_;
    [SerializeField]
    protected Image stateBuffImage_;

    /// <summary>
    /// True by default; loadCardAllState clears it, and from then on every loadData call runs
    /// card.calArmor before any value is read.
    /// </summary>
    bool isState = true;

    public void loadCardAllState()
    {
        // Hides the buff text here, and loadData hides it again on each call.
        stateBuffText_.gameObject.SetActive(false);
        isState = false;
    }

    public override void loadData(PRIVORACard card)
    {
        if (!isState) {
            card.calArmor();
        }
	        stateBuffImage_.gameObject.SetActive (false);
	        stateBuffText_.gameObject.SetActive (false);
	        for (int i = 0; i < dataTrans_.childCount; i++) {
	            Text valueText = dataTrans_.GetChild (i).GetChild (0).GetComponent<Text> ();
	            if (card.footballerPosition1.mini () == PRIVORACardPostionMini.GK) {
	                // Visibility depends on child index: goalkeepers see row 0 and the rows after
	                // index 4, and other cards see rows 0 to 4. With eight rows, a goalkeeper sees
	                // 0, 5, 6 and 7. Hidden rows still get their text filled in.
	                valueText.transform.parent.gameObject.SetActive (i > 4 || i == 0);
	            } else {
	                valueText.transform.parent.gameObject.SetActive (i < 5);
	            }
	            //助教马甲等辅助属性（除特殊能力“零星半点”）
	            float bfTemprary =
	                card.getAttributeAssistantJersey (valueText.transform.parent.gameObject.name, PRIVORAAttributeType.Percent) +
	                card.getAttributeAssistantJerseyFashion (valueText.transform.parent.gameObject.name, PRIVORAAttributeType.Percent) +
	                card.getMatchAttrsBuff (valueText.transform.parent.gameObject.name) +
	                card.getAttributeSociety (valueText.transform.parent.gameObject.name, PRIVORAAttributeType.Percent) +
	                card.getAttributeTower (valueText.transform.parent.gameObject.name, PRIVORAAttributeType.Percent) +
	                card.getAttributeStarCard (valueText.transform.parent.gameObject.name, PRIVORAAttributeType.Percent) +
	                card.getAttributeCardPostionProperty (valueText.transform.parent.gameObject.name, PRIVORAAttributeType.Percent) +
	                card.getAttributeFormation (valueText.transform.parent.gameObject.name, PRIVORAAttributeType.Percent);
	            // The bonus is shown as rich text after the sum; for example, a sum of 830 with a
	            // bonus of 12.5 reads 830 <color=red>(+12.5%)</color>. A zero bonus shows only the
	            // number.
	            if (bfTemprary > 0) {
	                valueText.text = string.Format ("{0} <color=red>(+{1}%)</color>", card.getAttributeSum (valueText.transform.parent.gameObject.name), bfTemprary);
	            } else if (bfTemprary < 0) {
	                valueText.text = string.Format ("{0} <color=green>({1}%)</color>", card.getAttributeSum (valueText.transform.parent.gameObject.name), bfTemprary);
	            } else {
	                valueText.text = string.Format ("{0}", card.getAttributeSum (valueText.transform.parent.gameObject.name));
	            }
	        }
	        //== 身体数据
	        PRIVORADataToGrade[] values = PRIVORAEntityFactory.createBySource<PRIVORADataToGrade> ();
	        // The grade bands were read once above, and each graded row filters them by its own
	        // type.
	        for (int i = 0; i < bodyDataTrans_.childCount; i++) {
	            Text valueText = bodyDataTrans_.GetChild (i).GetChild (0).GetComponent<Text> ();
	            if (card.footballerPosition1.mini () == PRIVORACardPostionMini.GK) {
	                // Body rows are also chosen by index: goalkeepers see the first four and
	                // everyone else the first five. The bonus sums the same sources as the main
	                // list, in a different order.
	                valueText.transform.parent.gameObject.SetActive (i < 4);
	            } else {
	                valueText.transform.parent.gameObject.SetActive (i < 5);
	            }
	            //助教马甲等辅助属性（除特殊能力“零星半点”）
	            float bfTemprary =
	                card.getAttributeAssistantJersey (valueText.transform.parent.gameObject.name, PRIVORAAttributeType.Percent) +
	                card.getAttributeAssistantJerseyFashion (valueText.transform.parent.gameObject.name, PRIVORAAttributeType.Percent) +
	                card.getMatchAttrsBuff (valueText.transform.parent.gameObject.name) +
	                card.getAttributeSociety (valueText.transform.parent.gameObject.name, PRIVORAAttributeType.Percent) +
	                card.getAttributeTower (valueText.transform.parent.gameObject.name, PRIVORAAttributeType.Percent) +
	                card.getAttributeFormation (valueText.transform.parent.gameObject.name, PRIVORAAttributeType.Percent) +
	                card.getAttributeStarCard (valueText.transform.parent.gameObject.name, PRIVORAAttributeType.Percent) +
	                card.getAttributeCardPostionProperty (valueText.transform.parent.gameObject.name, PRIVORAAttributeType.Percent);
	            // The sum is read once here for the band test and the plain number, while the
	            // negative-bonus branches read it again.
	            int attributeSum = card.getAttributeSum (valueText.transform.parent.gameObject.name);
	            if (valueText.transform.parent.gameObject.name.Equals ("speed")) {
	                PRIVORADataToGrade[] spvalues =
	                    (from a in values where a.type == DFCdataType.speed select a).ToArray ();
	                for (int j = 0, n = spvalues.Length; j < n; j++) {
	                    // A band matches when minValue < sum <= maxValue; for example, a band from
	                    // 60 to 80 takes 61 through 80 but not 60. If no band matches, the row
	                    // keeps whatever text it had before.
	                    if (attributeSum > spvalues [j].minValue && attributeSum <= spvalues [j].maxValue) {
	                        if (bfTemprary > 0) {
	                            valueText.text = string.Format ("{0} <color=red>(+{1}%)</color>", spvalues [j].memo, bfTemprary);
	                        } else if (bfTemprary < 0) {
	                            // With a negative bonus, the row shows the numeric sum rather than
	                            // the band memo.
	                            valueText.text = string.Format ("{0} <color=green>({1}%)</color>", card.getAttributeSum (valueText.transform.parent.gameObject.name), bfTemprary);
	                        } else {
	                            valueText.text = string.Format ("{0}", spvalues [j].memo);
	                        }
	                    }
	                }
	            } else if (valueText.transform.parent.gameObject.name.Equals ("shootStrength")) {
	                PRIVORADataToGrade[] shvalues =
	                    (from a in values where a.type == DFCdataType.shootStrength select a).ToArray ();
	                for (int j = 0, n = shvalues.Length; j < n; j++) {
	                    if (attributeSum > shvalues [j].minValue && attributeSum <= shvalues [j].maxValue) {
	                        if (bfTemprary > 0) {
	                            valueText.text = string.Format ("{0} <color=red>(+{1}%)</color>", shvalues [j].memo, bfTemprary);
	                        } else if (bfTemprary < 0) {
	                            valueText.text = string.Format ("{0} <color=green>({1}%)</color>", card.getAttributeSum (valueText.transform.parent.gameObject.name), bfTemprary);
	                        } else {
	                            valueText.text = string.Format ("{0}", shvalues [j].memo);
	                        }
	                    }
	                }
	            } else {
	                // Other body rows show the plain sum with the same red and green bonus tags as
	                // the main list.
	                if (bfTemprary > 0) {
	                    valueText.text = string.Format ("{0} <color=red>(+{1}%)</color>", attributeSum, bfTemprary);
	                } else if (bfTemprary < 0) {
	                    valueText.text = string.Format ("{0} <color=green>({1}%)</color>", card.getAttributeSum (valueText.transform.parent.gameObject.name), bfTemprary);
	                } else {
	                    valueText.text = string.Format ("{0}", attributeSum);
	                }
	            }
	        }
    }
}
