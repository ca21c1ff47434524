/*
 * Shows one outfit slot of the secretary tip. Show picks between the filled item view and the
 * empty placeholder based on the id's sign. loadData fills the name, memo, quality frame and badge
 * sprite from an outfit entity.
 */
using UnityEngine;
using UnityEngine.UI;


public class PRIVORALineUpSecretaryItem : PRIVORAMaskBehaviour {

    [SerializeField] protected GameObject item_;
    [SerializeField] protected Image qualityAvatar_;
    [SerializeField] protected Image itemAvatar_;
    [SerializeField] protected Text title;
    [SerializeField] protected Text content;
    [SerializeField] protected GameObject none_;

    private void Awake()
    {
        // When the debug state is on, the title text is hidden from the start and loadData still
        // writes to it.
        if (CMM.current.getDebugState())
        {
            title.gameObject.SetActive(false);
        }
    }

    public void loadData(PRIVORAAssistantJerseyFashion assistantJersey, bool isFashion)
    {
        title.text = assistantJersey.name;
        content.text = assistantJersey.memo;
        qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, assistantJersey.qualityId);

        if (isFashion)
            itemAvatar_.sprite = CMM.current.ui.createSprite<PRIVORAAssistantJerseyFashion>(assistantJersey.badgeId);
        else
            itemAvatar_.sprite = CMM.current.ui.createSprite<PRIVORAAssistantJerseyFashion>(assistantJersey.badgeId);
    }

    public void Show(int secretaryClothId)
    {
        // Ids above zero show the item. Zero or less, including the -1 the tip keeps when no id
        // was given, shows the placeholder.
        item_.SetActive(secretaryClothId > 0 ? true : false);
        none_.SetActive(secretaryClothId <= 0 ? true : false);
    }
}
