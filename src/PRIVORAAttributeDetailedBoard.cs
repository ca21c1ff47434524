/*
 * Shows a per-attribute breakdown for one card: loadData fills each row under dataTrans_, and
 * clicking a row pops up a tooltip with that attribute's description. Each child of dataTrans_ is
 * named by an attribute key. That name decides which rows show for goalkeepers and which for other
 * positions, it is the key passed to every card getter, and it is matched against attributeType to
 * find the tooltip text. Start must run to wire the row, close and hide buttons. The single tip_
 * panel is shared by all rows and is moved to the cursor each time it opens.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAAttributeDetailedBoard : MonoBehaviour
{
    [SerializeField]
    protected Transform dataTrans_;
    [SerializeField]
    protected Button btnClose_;
    [SerializeField]
    protected Button btnHide_;

    [SerializeField]
    protected RectTransform tip_;
    [SerializeField]
    protected Text tipText_;
    void Start()
    {
        btnClose_.onClick.AddListener(OnCloseClick);
        btnHide_.onClick.AddListener(OnHideClick);
        // Only children carrying a Button get a click handler; rows without one are still filled
        // by loadData.
        for (int i = 0; i < dataTrans_.childCount; i++)
        {
            // name is declared inside the loop, so each lambda captures its own row name instead
            // of the last row's.
            var name = dataTrans_.GetChild(i).name;
            var button = dataTrans_.GetChild(i).GetComponent<Button>();
            if (button != null)
            {
                button.onClick.AddListener(() => {
                    OnClick(name);
                });
            }
        }
    }

    private void OnClick(string name)
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // Finds the description by matching the clicked row's GameObject name against
        // attributeType; the first match wins.
        var data = PRIVORAEntityFactory.createBySource<PRIVORAAttributeDetail>().FirstOrDefault(a => a.attributeType == name);
        ShowTip(data.memo);
    }

    private void ShowTip(string memo)
    {
        // Position is set before the tip is activated so it appears at the cursor, and the text is
        // replaced on every click because one tip serves all rows.
        tip_.localPosition = CurrMousePosition(tip_);
        tip_.gameObject.SetActive(true);
        tipText_.text = memo;
    }

    private void OnHideClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        tip_.gameObject.SetActive(false);
    }

    /// <summary>
    /// Maps the current mouse screen position into the local space of thisTrans's parent, which
    /// must have a RectTransform, using the UI canvas camera; the result suits assignment to
    /// thisTrans.localPosition.
    /// </summary>
    public Vector2 CurrMousePosition(Transform thisTrans)
    {
        Vector2 localPositions;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(thisTrans.parent.GetComponent<RectTransform>(), Input.mousePosition, CMM.current.ui.canvas.worldCamera, out localPositions);

        return localPositions;
    }

    private void OnCloseClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        base.transform.PRIVORAClose();
    }

    public void loadData(PRIVORACard card,float number)
    {
        // The grade table is loaded once and reused for every row.
        PRIVORADataToGrade[] dataGrades = PRIVORAEntityFactory.createBySource<PRIVORADataToGrade>();
        for (int i =0;i < dataTrans_.childCount; i++)
        {
            // Each row's first child holds its Text, while the row's own name is the attribute key
            // used below.
            var text = dataTrans_.GetChild(i).GetChild(0).GetComponent<Text>();
            // Goalkeepers hide the shoot and header rows; every other position hides kickOff and
            // catchSaves. Hidden rows skip all further work.
            if (card.footballerPosition1.mini() == PRIVORACardPostionMini.GK)
            {
                if (text.transform.parent.gameObject.name.Equals("shoot") 
                    || text.transform.parent.gameObject.name.Equals("header"))
                {
                    text.transform.parent.gameObject.SetActive(false);
                    continue;
                }
            }
            else if(text.transform.parent.gameObject.name.Equals("kickOff")
                || text.transform.parent.gameObject.name.Equals("catchSaves"))
            {
                text.transform.parent.gameObject.SetActive(false);
                continue;
            }
            // Re-enabled explicitly so that a row hidden for a previous card reappears when the
            // board is reloaded for a card in a different position.
            text.transform.parent.gameObject.SetActive(true);
            // The shown total is the attribute sum scaled by number and truncated toward zero,
            // e.g. a sum of 83 with number 1.1 gives 91.3, shown as 91.
            var value = (int)(card.getAttributeSum(text.transform.parent.gameObject.name) * number);
            var desc = string.Empty;
            if (text.transform.parent.gameObject.name.Equals("speed"))
            {
                var dataGradesTemp = dataGrades.Where(a => a.type == DFCdataType.speed).ToArray();
                for (int j = 0, n =dataGradesTemp.Length; j < n; j++)
                {
                    // Grade ranges exclude minValue and include maxValue: with min 70 and max 80,
                    // a value of 80 matches but 70 does not. The first matching grade's memo is
                    // shown instead of the number.
                    if (value > dataGradesTemp[j].minValue && value <= dataGradesTemp[j].maxValue)
                    {
                        text.text = string.Format("{0}", dataGradesTemp[j].memo);
                        break;
                    }
                }
            }else if (text.transform.parent.gameObject.name.Equals("shootStrength"))
            {
                var dataGradesTemp = dataGrades.Where(a => a.type == DFCdataType.shootStrength).ToArray();
                for (int j = 0, n = dataGradesTemp.Length; j < n; j++)
                {
                    if (value > dataGradesTemp[j].minValue && value <= dataGradesTemp[j].maxValue)
                    {
                        text.text = string.Format("{0}", dataGradesTemp[j].memo);
                        break;
                    }
                }
            }
            else
            {
                // Every other row shows the number followed by a list of the bonuses that make it
                // up.
                desc = value.ToString();
                var buff = string.Empty; 
                var armor = card.getArrtibuteCoreGameArmor(text.transform.parent.gameObject.name, PRIVORAAttributeType.Value);
                if (armor > 0)
                {
                    // Each bonus is added through the localized format, where {0} is the text
                    // built so far. Entries therefore pile up in this fixed order, and only
                    // sources with a positive amount add one.
                    buff = string.Format(DFCI.MatchCodelocalize("{0}装备+{1}"), buff, armor);
                }
                var cardFetter = card.getAttributeCardFetter(text.transform.parent.gameObject.name, PRIVORAAttributeType.Value);
                if (cardFetter > 0)
                {
                    buff = string.Format(DFCI.MatchCodelocalize("{0}默契+{1}"), buff, cardFetter);
                }
                
                // The two jersey sources are summed into a single percent entry.
                var assistant = card.getAttributeAssistantJersey(text.transform.parent.gameObject.name, PRIVORAAttributeType.Percent);
                var fashion = card.getAttributeAssistantJerseyFashion(text.transform.parent.gameObject.name, PRIVORAAttributeType.Percent);
                if (assistant + fashion > 0)
                {
                    buff = string.Format(DFCI.MatchCodelocalize("{0}小秘书+{1}%"), buff , (assistant + fashion));
                }
                var formation = card.getAttributeFormation(text.transform.parent.gameObject.name, PRIVORAAttributeType.Percent);
                if (formation > 0)
                {
                    buff = string.Format(DFCI.MatchCodelocalize("{0}阵型+{1}%"), buff, formation);
                }

                var society = card.getAttributeSociety(text.transform.parent.gameObject.name, PRIVORAAttributeType.Percent);
                if (society > 0)
                {
                     
                    buff = string.Format(DFCI.MatchCodelocalize("{0}公会+{1}%"), buff, society);
                }
                // Chief, assistant and rented coach bonuses are summed into a single entry.
                var chiefCoach = card.getChiefCoachBuff(text.transform.parent.gameObject.name);
                var assistantCoach = card.getAssistantCoachBuff(text.transform.parent.gameObject.name);
                var rentCoach = card.getRentCoachBuff(text.transform.parent.gameObject.name);
                if (rentCoach + assistantCoach + chiefCoach > 0)
                {
                    buff = string.Format(DFCI.MatchCodelocalize("{0}教练+{1}"), buff, (rentCoach + assistantCoach + chiefCoach));
                }
                var matchProp = card.getMatchAttrsBuff(text.transform.parent.gameObject.name);
                if (matchProp > 0)
                {
                    buff = string.Format(DFCI.MatchCodelocalize("{0}道具+{1}%"), buff, matchProp);
                }
                var starCardV = card.getAttributeStarCard(text.transform.parent.gameObject.name, PRIVORAAttributeType.Percent);
                if (starCardV > 0)
                {
                    buff = string.Format(DFCI.MatchCodelocalize("{0}明星球员+{1}%"), buff, starCardV);
                }

                var postntyV = card.getAttributeCardPostionProperty(text.transform.parent.gameObject.name, PRIVORAAttributeType.Percent);
                if (postntyV > 0)
                {
                    buff = string.Format(DFCI.MatchCodelocalize("{0}训练卡+{1}%"), buff, postntyV);
                }
                var cupV = card.getAttributeTower(text.transform.parent.gameObject.name, PRIVORAAttributeType.Percent);
                if (cupV > 0)
                {
                    buff = string.Format(DFCI.MatchCodelocalize("{0}巡回赛+{1}%"), buff, cupV);
                }
                // With no bonus the cell shows the bare number; otherwise the bonuses follow it in
                // yellow parentheses, e.g. 91 followed by an equipment entry of +5.
                if (buff != string.Empty)
                {
                    text.text = string.Format("{0}<color=yellow>（ {1}）</color>", desc, buff);
                }
                else
                {
                    text.text = string.Format("{0}", desc);
                }
            }
        }
    }
}
