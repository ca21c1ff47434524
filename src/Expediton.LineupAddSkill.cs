/*
 * Fills three skill description labels from the player club's data and lets each label's button
 * show or hide it. Start wires the buttons once. load reads the secretary's cloth and the lineup
 * captain through CCEntityFactory and writes their texts into two labels, then clears the third.
 */
using UnityEngine;
using UnityEngine.UI;

public class LineupAddSkill : MonoBehaviour
{
    [SerializeField]
    Button captionSkillBtn_;

    [SerializeField]
    Button assistantLoveBtn;

    [SerializeField]
    Button outsideSkillBtn;

    [SerializeField]
    Text captionText_;

    [SerializeField]
    Text assistantText_;

    [SerializeField]
    Text outsideText_;

    void Start()
    {
        captionSkillBtn_.onClick.AddListener(captionSkillClick);
        assistantLoveBtn.onClick.AddListener(assistantLoveClick);
        outsideSkillBtn.onClick.AddListener(outsideSkillClick);
    }


    public void load()
    {
        // The assistant text takes two lookups: the cloth id gives an AssistantJersey, whose
        // property id gives the AssistantJerseyProperty that holds the text.
        var clothId = GM.current.playerClub.secretaryClothId;
        var assistantJersey = CCEntityFactory.create< AssistantJersey >(clothId);
        var property = CCEntityFactory.create<AssistantJerseyProperty>(assistantJersey.property);

        assistantText_.text = property.meno;

        var lineup = GM.current.playerClub.lineup;
        var skill = CCEntityFactory.create<CaptainSkill>(lineup.captainCardId);
        captionText_.text = skill.memo;

        // No data source feeds this label, so it is left empty on every load.
        outsideText_.text = "";
    }

    /// <summary>
    /// Each handler toggles the text its button names.
    /// </summary>
    void outsideSkillClick()
    {
        outsideText_.gameObject.SetActive(!outsideText_.gameObject.activeSelf);
    }

    void assistantLoveClick()
    {
        assistantText_.gameObject.SetActive(!assistantText_.gameObject.activeSelf);
    }

    void captionSkillClick()
    {
        captionText_.gameObject.SetActive(!captionText_.gameObject.activeSelf);
    }
}
