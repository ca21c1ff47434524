/*
 * One selectable skill entry in the skill request panel. loadData fills the icon, cost and name
 * from a PRIVORACardSkill and keeps a reference to the owning panel. Each click toggles the entry
 * in or out of that panel's selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAChatMatchCooperationSkillItem : MonoBehaviour
{
    [SerializeField]
    protected Button itemBtn;
    [SerializeField]
    protected Image skillImg;
    [SerializeField]
    protected Text skillPosTxt;
    [SerializeField]
    protected Text skillNameTxt;
    [SerializeField]
    protected GameObject selectObj;

    private PRIVORAChatMatchCooperationSkill privoRaChatMatchCooperationSkill_;
    private PRIVORACardSkill privoRaCardSkil_;
    /// <summary>
    /// Tracks whether this skill is in the owner's selection list. setSelectAvtive keeps it and the
    /// highlight object in step.
    /// </summary>
    private bool isSelet = false;
    // Start is called before the first frame update
    void Start()
    {
        itemBtn.onClick.AddListener(itemClick);
    }


    public void loadData(PRIVORACardSkill privoRaCardSkill, PRIVORAChatMatchCooperationSkill chatMatchCooperationSkill)
    {
        privoRaChatMatchCooperationSkill_ = chatMatchCooperationSkill;
        privoRaCardSkil_ = privoRaCardSkill;
        skillImg.sprite = CMM.current.ui.createSprite<PRIVORANewCardSkill>(privoRaCardSkill.resId);
        skillPosTxt.text = privoRaCardSkill.consumePoint.ToString();
        skillNameTxt.text = privoRaCardSkill.name;
        // A freshly loaded entry always starts unselected.
        setSelectAvtive(false);
    }

    public void setSelectAvtive(bool isAvticve)
    {
        isSelet = isAvticve;
        selectObj.SetActive(isAvticve);
    }

    void itemClick()
    {
        // Only a new pick is capped. With three already chosen, a fourth is refused with a
        // message, but clicking a selected entry still removes it and leaves two.
        if (!isSelet && privoRaChatMatchCooperationSkill_.isItemLenght())
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("最多只能选择三个技能"), 1.5f);
            return;
        }
        if (isSelet)
        {
            privoRaChatMatchCooperationSkill_.removeItem(privoRaCardSkil_);
            isSelet = false;
        }
        else
        {
            privoRaChatMatchCooperationSkill_.addItem(privoRaCardSkil_);
            isSelet = true;
        }
        setSelectAvtive(isSelet);
    }
}
